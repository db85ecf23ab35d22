/*
 * Exercises the Options window: how it opens from the menu or on a first run, the settings its
 * pages show and save, and the graphics-file tools on its labels page. Run prepares a scratch
 * current directory with reset settings and points the index folder into it. Tests then start the
 * main window, open Options, set controls fetched by name and press buttons through Click, which
 * first shows the button's page. Ui.Answer supplies replies to the message boxes and returns them.
 * Settings.Default.Reload proves that a value reached the saved settings rather than only memory.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// The Options window (BatchRenameForm, O1–O14): opened from Tools > Options or by
	/// the main window on the first run.
	/// </summary>
	public class OptionsTests
	{
		/// <summary>
		/// Resource texts that the window appends to chosen folders and uses as the graphics file
		/// extension; tests build expected values from them instead of fixed literals.
		/// </summary>
		private static readonly string Sep = ResourceLookup.GetString(1586);
		private static readonly string Ext = ResourceLookup.GetString(2804) + ResourceLookup.GetString(1810);

		/// <summary>
		/// Runs the body in a fresh scratch folder as the current directory (on Linux a Windows path
		/// string such as "C:\G\a.png" is a file name there), with the settings reset, the index
		/// folder set to the scratch folder and the first run over unless asked for.
		/// </summary>
		private static void Run(Action<string> body, bool firstRun = false)
		{
			Ui.InScratchFolder(dir => Ui.Run(() =>
			{
				Ui.Reset();
				Settings.Default.FirstTimeRun = firstRun;
				// The index folder label shows this same string, as O1 asserts.
				Settings.Default.DatabasePath = dir + "/";
				body(dir);
			}));
		}

		/// <summary>Tools > Options..., as the user opens it; returns the one Options window.</summary>
		private static BatchRenameForm Open(MainForm2 main)
		{
			Ui.Get<ToolStripMenuItem>(main, "optionsMenuItem").PerformClick();
			return Application.OpenForms.OfType<BatchRenameForm>().Single();
		}

		/// <summary>Shows the page that holds the button, clicks it and answers the boxes it opens.</summary>
		private static string[] Click(BatchRenameForm b, string name, DialogResult answer = DialogResult.OK)
		{
			Control button = Ui.Get<Control>(b, name);
			// Walks up from the button through its parents and selects any tab page found, because
			// PerformClick does nothing on a button whose page is not shown.
			for (Control c = button; c != null; c = c.Parent)
				if (c is TabPage page)
					Ui.Get<TabControl>(b, "mainTabs").SelectedTab = page;
			return Ui.Answer(answer, () => ((Button)button).PerformClick());
		}

		private static T C<T>(BatchRenameForm b, string name) => Ui.Get<T>(b, name);

		/// <summary>
		/// Tab page names joined with commas in tab order, for comparing the page set in one
		/// string.
		/// </summary>
		private static string Pages(BatchRenameForm b) =>
			string.Join(",", C<TabControl>(b, "mainTabs").TabPages.Cast<TabPage>().Select(p => p.Name));

		/// <summary>
		/// Writes a 4 × 4 PNG, enough for the list and preview to load.
		/// </summary>
		private static void Png(string path)
		{
			using (var bitmap = new System.Drawing.Bitmap(4, 4))
				bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);
		}

		/// <summary>A graphics folder "G/" with two label graphics; returns the Options window.</summary>
		private static BatchRenameForm OpenWithLabels(string dir, out MainForm2 main)
		{
			// G is made relative to the current scratch folder, while GraphicsLocation gives its
			// full path, so item texts begin with dir + "/G/", as O11 shows.
			Directory.CreateDirectory("G");
			Png("G/star1" + Ext);
			Png("G/moon" + Ext);
			Settings.Default.GraphicsLocation = dir + "/G/";
			main = Ui.StartMain();
			return Open(main);
		}

		/// <summary>
		/// Matches the item whose text ends with the stem; Single fails if none or several do.
		/// </summary>
		private static ListViewItem Item(BatchRenameForm b, string stem) =>
			C<ListView>(b, "fileList").Items.Cast<ListViewItem>().Single(i => i.Text.EndsWith(stem));

		/// <summary>
		/// Looks for a label-menu entry whose Tag equals the path.
		/// </summary>
		private static bool InMenu(MainForm2 main, string path) =>
			Ui.Get<ToolStripMenuItem>(main, "folderLabelMenu").DropDownItems.Cast<ToolStripItem>().Any(i => (string)i.Tag == path);

		[Fact]
		public void O1_OptionsOpensOnItsOptionsPageShowingTheSavedChoices()
		{
			Run(dir =>
			{
				// The status label shows the root before its "|", here C:\Pics.
				Settings.Default.Favorites = @"C:\Pics|";
				Settings.Default.RandomizeTitles = true;
				Settings.Default.OpenStart = false;
				// Scrolling 3 shows as the slow choice, checked below.
				Settings.Default.Scrolling = 3;
				Settings.Default.TitlesOnlyView = true;
				MainForm2 main = Ui.StartMain();
				BatchRenameForm b = Open(main);

				// Outside a first run the pages are folders, options and labels, opening on
				// options.
				Assert.Equal("pageFolders,pageOptions,pageLabels", Pages(b));
				Assert.Equal("pageOptions", C<TabControl>(b, "mainTabs").SelectedTab.Name);
				Assert.Equal(@"C:\Pics", C<Label>(b, "labelStatus").Text);
				Assert.Equal(dir + "/", C<Label>(b, "indexFolderLabel").Text);
				Assert.True(C<CheckBox>(b, "shuffleTitlesCheck").Checked);
				Assert.False(C<CheckBox>(b, "openAtStartCheck").Checked);
				Assert.True(C<RadioButton>(b, "slowRadio").Checked);
				Assert.True(C<RadioButton>(b, "titlesOnlyRadio").Checked);
				// A second click brings the open window forward instead of opening another.
				Assert.Same(b, Open(main));
			});
		}

		[Fact]
		public void O2_BrowseReplacesTheLibraryRootWithTheChosenFolder()
		{
			Run(dir =>
			{
				Settings.Default.Favorites = @"C:\Old|";
				BatchRenameForm b = Open(Ui.StartMain());
				C<FolderBrowserDialog>(b, "folderDialog").SelectedPath = @"C:\Pics";
				Click(b, "browseLibraryButton");

				CatalogScanner.DriveEntry root = CatalogScanner.LibraryFolders.Single();
				// The chosen folder replaces the old root, with Sep appended to its Code; the
				// label shows that Code.
				Assert.Equal(@"C:\Pics" + Sep, root.Code);
				Assert.True(root.IsAvailable);
				Assert.Equal(File.ReadAllText(@"C:\" + ResourceLookup.GetString(29187)), root.Name);
				Assert.Equal(root.Code, C<Label>(b, "labelStatus").Text);
			});
		}

		[Fact]
		public void O2_WithSeveralRootsBrowseOpensTheRootsEditorOnce()
		{
			Run(dir =>
			{
				// Two roots joined by a resource separator; with more than one root the status
				// label shows a fixed resource text instead of a path.
				Settings.Default.Favorites = @"C:\A|" + ResourceLookup.GetString(21805) + @"D:\B|";
				BatchRenameForm b = Open(Ui.StartMain());
				Assert.Equal(ResourceLookup.GetString(1589), C<Label>(b, "labelStatus").Text);

				Click(b, "browseLibraryButton");
				// Two clicks open the roots editor only once and leave both roots as they were.
				Click(b, "browseLibraryButton");
				Assert.Single(Application.OpenForms.OfType<PictureBrowserForm>());
				Assert.Equal(2, CatalogScanner.LibraryFolders.Count);
			});
		}

		[Fact]
		public void O3_IndexFolderIsChosenAndSaved()
		{
			Run(dir =>
			{
				Directory.CreateDirectory("idx");
				BatchRenameForm b = Open(Ui.StartMain());
				var dialog = C<FolderBrowserDialog>(b, "folderDialog");
				// A folder that does not exist shows an error box and leaves the label unchanged.
				dialog.SelectedPath = "missing";
				Assert.Contains("Error", Click(b, "browseIndexButton"));
				Assert.Equal(dir + "/", C<Label>(b, "indexFolderLabel").Text);

				dialog.SelectedPath = "idx";
				Click(b, "browseIndexButton");
				// A chosen "idx" is shown as idx\, with a backslash appended, and is saved only
				// when runButton is pressed.
				Assert.Equal(@"idx\", C<Label>(b, "indexFolderLabel").Text);
				C<Button>(b, "runButton").PerformClick();
				Assert.Equal(@"idx\", Settings.Default.DatabasePath);
			});
		}

		[Fact]
		public void O4_SavedOptionsAreAppliedAndKeptAcrossARestart()
		{
			Run(dir =>
			{
				MainForm2 main = Ui.StartMain();
				BatchRenameForm b = Open(main);
				C<CheckBox>(b, "shuffleTitlesCheck").Checked = true;
				C<RadioButton>(b, "fastRadio").Checked = true;
				C<RadioButton>(b, "titlesOnlyRadio").Checked = true;
				// Yes answers the one confirmation box that the view-mode change raises.
				string[] seen = Ui.Answer(DialogResult.Yes, () => C<Button>(b, "runButton").PerformClick());

				Assert.Equal(new[] { ResourceLookup.GetString(2266) }, seen);
				// The view-mode change makes the main window rebuild its menu (RefreshMenu).
				Assert.Equal(ResourceLookup.GetString(14951), Ui.Get<MenuStrip>(main, "mainMenu").Items[0].Text);
				Assert.True(b.IsDisposed);
				// The fast choice sets the left timer to 700 ms and saves Scrolling 1.
				Assert.Equal(700, main.LeftTimer.Interval);
				Settings.Default.Reload();
				Assert.True(Settings.Default.TitlesOnlyView);
				Assert.True(Settings.Default.RandomizeTitles);
				Assert.Equal(1, Settings.Default.Scrolling);
			});
		}

		[Fact]
		public void ModeChangeDeclinedOrWithTheIndexFolderGoneIsRevertedAndNotSaved()
		{
			Run(dir =>
			{
				Directory.CreateDirectory("idx");
				// The index folder lives inside the scratch folder, so deleting it below makes the
				// mode change fail.
				Settings.Default.DatabasePath = dir + "/idx/";
				MainForm2 main = Ui.StartMain();
				string menu = Ui.Get<MenuStrip>(main, "mainMenu").Items[0].Text;
				BatchRenameForm b = Open(main);
				C<RadioButton>(b, "titlesOnlyRadio").Checked = true;
				// Declining puts the radio back to full view, saves nothing and keeps the window
				// open.
				Ui.Answer(DialogResult.No, () => C<Button>(b, "runButton").PerformClick());
				Assert.True(C<RadioButton>(b, "fullViewRadio").Checked);
				Assert.False(Settings.Default.TitlesOnlyView);
				Assert.False(b.IsDisposed);

				// With the index folder gone, even a confirmed change ends with an Error box and
				// is reverted the same way.
				Directory.Delete("idx");
				C<RadioButton>(b, "titlesOnlyRadio").Checked = true;
				string[] seen = Ui.Answer(DialogResult.Yes, () => C<Button>(b, "runButton").PerformClick());
				Assert.Equal("Error", seen.Last());
				Assert.True(C<RadioButton>(b, "fullViewRadio").Checked);
				Assert.False(Settings.Default.TitlesOnlyView);
				Assert.False(b.IsDisposed);
				// The main window's menu was not rebuilt (RefreshMenu renames its first item).
				Assert.Equal(menu, Ui.Get<MenuStrip>(main, "mainMenu").Items[0].Text);
			});
		}

		[Fact]
		public void TurningPreviewCyclingOnPicksMediumSpeedAndStartsTheTimers()
		{
			Run(dir =>
			{
				// Scrolling 0 is off: the timers do not run and the speed group is disabled.
				Settings.Default.Scrolling = 0;
				MainForm2 main = Ui.StartMain();
				Assert.False(main.LeftTimer.Enabled);
				BatchRenameForm b = Open(main);
				Assert.False(C<GroupBox>(b, "groupSpeed").Enabled);

				// Checking cycling enables the speed group and picks medium, which saves Scrolling
				// 2 and sets the right timer to 1000 ms.
				C<CheckBox>(b, "cyclePreviewsCheck").Checked = true;
				Assert.True(C<GroupBox>(b, "groupSpeed").Enabled);
				Assert.True(C<RadioButton>(b, "mediumRadio").Checked);
				C<Button>(b, "runButton").PerformClick();
				Assert.Equal(2, Settings.Default.Scrolling);
				Assert.True(main.LeftTimer.Enabled && main.RightTimer.Enabled);
				Assert.Equal(1000, main.RightTimer.Interval);
			});
		}

		[Fact]
		public void FirstRun_MainWindowOpensTheSetupAndGoClearsTheFlag()
		{
			Run(dir =>
			{
				// On a first run the main window opens the setup window by itself.
				MainForm2 main = Ui.StartMain();
				BatchRenameForm b = Application.OpenForms.OfType<BatchRenameForm>().Single();
				// The setup page replaces the options page, and the close button is hidden, so
				// runButton is the only way out.
				Assert.Equal("pageFolders,pageSetup,pageLabels", Pages(b));
				Assert.Equal("pageFolders", C<TabControl>(b, "mainTabs").SelectedTab.Name);
				Assert.False(C<Button>(b, "closeOptionsButton").Visible);
				// Index 1 is the setup page, where runButton carries its first-run text.
				C<TabControl>(b, "mainTabs").SelectedIndex = 1;
				Assert.Equal(ResourceLookup.GetString(2037), C<Button>(b, "runButton").Text);

				// Go closes the window and saves FirstTimeRun as false.
				C<Button>(b, "runButton").PerformClick();
				Assert.True(b.IsDisposed);
				Settings.Default.Reload();
				Assert.False(Settings.Default.FirstTimeRun);
			}, firstRun: true);
		}

		[Fact]
		public void O5_GraphicsFolderIsChosenListedAndGivenToTheMainWindow()
		{
			Run(dir =>
			{
				Directory.CreateDirectory("H");
				// The window appends Sep to the chosen folder, so the folder actually listed is H
				// + Sep; the picture is placed there, not in H.
				Directory.CreateDirectory("H" + Sep);
				Png("H" + Sep + "/cat" + Ext);
				MainForm2 main = Ui.StartMain();
				BatchRenameForm b = Open(main);
				C<FolderBrowserDialog>(b, "folderDialog").SelectedPath = "H";
				Click(b, "browseGraphicsButton");

				Assert.Equal("H" + Sep, C<Label>(b, "graphicsFolderLabel").Text);
				string cat = Directory.GetFiles("H" + Sep).Single();
				Assert.Equal(cat, C<ListView>(b, "fileList").Items.Cast<ListViewItem>().Single().Tag);
				// The main window's label menu gets the file at once, but the graphics location is
				// saved only on run.
				Assert.True(InMenu(main, cat));
				C<Button>(b, "runButton").PerformClick();
				Assert.Equal("H" + Sep, Settings.Default.GraphicsLocation);
			});
		}

		[Fact]
		public void O6_SelectingAGraphicPreviewsItAndShowsItsPath()
		{
			Run(dir =>
			{
				BatchRenameForm b = OpenWithLabels(dir, out MainForm2 main);
				// Index 2 is the labels page.
				C<TabControl>(b, "mainTabs").SelectedIndex = 2;
				Item(b, "moon").Selected = true;
				Assert.NotNull(C<PictureBox>(b, "previewBox").Image);
				// The name box shows the selected graphic's full path.
				Assert.Equal(dir + "/G/moon" + Ext, C<TextBox>(b, "nameBox").Text);
			});
		}

		[Fact]
		public void O8_RenameMovesTheFileAndItsRecordsAndRefusesATakenName()
		{
			Run(dir =>
			{
				BatchRenameForm b = OpenWithLabels(dir, out MainForm2 main);
				// The state a Windows start gives: items "moon" holding "C:\G\moon.png" (a flat
				// file of that name here).
				foreach (ListViewItem item in C<ListView>(b, "fileList").Items)
				{
					item.Text = item.Text.Substring(item.Text.LastIndexOf('/') + 1);
					item.Tag = @"C:\G\" + item.Text + ".png";
					File.WriteAllText((string)item.Tag, "");
				}
				// A title record naming the file, which the rename must update too.
				CatalogScanner.TitleRecords.Add(new CatalogScanner.ScanRecord { Path = "moon.png" });
				C<TabControl>(b, "mainTabs").SelectedIndex = 2;
				Item(b, "moon").Selected = true;
				C<TextBox>(b, "nameBox").Text = "sun";
				Click(b, "renamePictureButton");

				Assert.True(File.Exists(@"C:\G\sun.png") && !File.Exists(@"C:\G\moon.png"));
				Assert.Equal(@"C:\G\sun.png", Item(b, "sun").Tag);
				Assert.Equal("sun.png", CatalogScanner.TitleRecords.Single().Path);

				// star1 is already taken: one Skipping box, and sun.png stays where it is.
				C<TextBox>(b, "nameBox").Text = "star1";
				Assert.Equal(new[] { "Skipping" }, Click(b, "renamePictureButton"));
				Assert.True(File.Exists(@"C:\G\sun.png"));
			});
		}

		[Fact]
		public void O9_DeleteRemovesAUserGraphicFromDiskListAndMainMenu()
		{
			Run(dir =>
			{
				BatchRenameForm b = OpenWithLabels(dir, out MainForm2 main);
				string star = dir + "/G/star1" + Ext;
				Assert.True(InMenu(main, star));
				C<TabControl>(b, "mainTabs").SelectedIndex = 2;
				Item(b, "star1").Selected = true;
				// Deleting removes the file, its list item and its main-menu entry, and enables
				// restore because a hidden graphic now exists.
				Click(b, "deletePictureButton");

				Assert.False(File.Exists(star));
				Assert.Single(C<ListView>(b, "fileList").Items);
				Assert.False(InMenu(main, star));
				Assert.True(C<Button>(b, "restoreButton").Enabled);
			});
		}

		[Fact]
		public void O10_RestoreUnhidesTheHiddenGraphics()
		{
			Run(dir =>
			{
				// One hidden name followed by a separator text, so restore starts enabled.
				Settings.Default.DelSysTags = "star1" + Ext + ResourceLookup.GetString(1807);
				BatchRenameForm b = Open(Ui.StartMain());
				Assert.True(C<Button>(b, "restoreButton").Enabled);

				// Confirming restore empties the excluded names, disables the button and saves an
				// empty DelSysTags.
				Assert.Equal(new[] { "Are You Sure?" }, Click(b, "restoreButton", DialogResult.Yes));
				Assert.Empty(CatalogScanner.ExcludedNames);
				Assert.False(C<Button>(b, "restoreButton").Enabled);
				Settings.Default.Reload();
				Assert.Equal("", Settings.Default.DelSysTags);
			});
		}

		[Fact]
		public void O11_ColumnClickSortsTheGraphicsByName()
		{
			Run(dir =>
			{
				BatchRenameForm b = OpenWithLabels(dir, out MainForm2 main);
				C<TabControl>(b, "mainTabs").SelectedIndex = 2;
				ListView list = C<ListView>(b, "fileList");
				// zz is put first; after sorting it must come last, after the full-path texts.
				list.Items.Insert(0, "zz");
				Ui.Call(b, "FileListColumnClick", list, new ColumnClickEventArgs(0));
				Assert.Equal(new[] { dir + "/G/moon", dir + "/G/star1", "zz" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
			});
		}

		[Fact]
		public void O13_CloseLeavesTheSettingsAsTheyWere()
		{
			Run(dir =>
			{
				BatchRenameForm b = Open(Ui.StartMain());
				C<CheckBox>(b, "shuffleTitlesCheck").Checked = true;
				// Close discards the unsaved change, so RandomizeTitles stays false.
				C<Button>(b, "closeOptionsButton").PerformClick();
				Assert.True(b.IsDisposed);
				Assert.False(Settings.Default.RandomizeTitles);
			});
		}

		[Fact]
		public void O14_AnEmptiedStatusShowsTheNoLibraryText()
		{
			Run(dir =>
			{
				Settings.Default.Favorites = @"C:\Pics|";
				BatchRenameForm b = Open(Ui.StartMain());
				// Emptying the status label makes it show the no-library resource text instead.
				C<Label>(b, "labelStatus").Text = "";
				Assert.Equal(ResourceLookup.GetString(1424), C<Label>(b, "labelStatus").Text);
			});
		}
	}
}
