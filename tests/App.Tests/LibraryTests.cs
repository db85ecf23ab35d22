using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// The library: library and excluded folders, the start-up load, the Titles menu and the index
	/// tick. Each test runs in a scratch current directory, so the drive-label files the editors
	/// create and the index file (DatabasePath is empty) stay there.
	/// </summary>
	public class LibraryTests
	{
		[Fact]
		public void M34_LibraryFoldersAreAddedRemovedSavedAndShownOnReopen()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				ToolStripMenuItem menuItem = Ui.Get<ToolStripMenuItem>(main, "libraryFoldersMenuItem");
				menuItem.PerformClick();
				PictureBrowserForm editor = Application.OpenForms.OfType<PictureBrowserForm>().Single();
				AddFolder(editor, "C:\\one");
				AddFolder(editor, "C:\\two");
				ListView list = Ui.Get<ListView>(editor, "primaryListView");
				list.Items[0].Checked = true;
				Ui.Get<Button>(editor, "removeButton").PerformClick();
				Ui.Get<Button>(editor, "closeButton").PerformClick();

				Assert.StartsWith("C:\\two", Settings.Default.Favorites);
				Assert.DoesNotContain("C:\\one", Settings.Default.Favorites);
				menuItem.PerformClick();
				editor = Application.OpenForms.OfType<PictureBrowserForm>().Single();
				Assert.Equal(new[] { "C:\\two" }, Texts(Ui.Get<ListView>(editor, "primaryListView")));
			});
		}

		[Fact]
		public void M35_ExcludedFoldersAreAddedRemovedSavedAndShownOnReopen()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				ToolStripMenuItem menuItem = Ui.Get<ToolStripMenuItem>(main, "excludedFoldersMenuItem");
				menuItem.PerformClick();
				FolderSelectionForm editor = Application.OpenForms.OfType<FolderSelectionForm>().Single();
				AddFolder(editor, "C:\\one");
				AddFolder(editor, "C:\\two");
				ListView list = Ui.Get<ListView>(editor, "primaryListView");
				list.Items[0].Selected = true;
				Ui.Get<Button>(editor, "removeButton").PerformClick();
				Ui.Get<Button>(editor, "saveButton").PerformClick();

				Assert.StartsWith("C:\\two", Settings.Default.Exceptions);
				Assert.DoesNotContain("C:\\one", Settings.Default.Exceptions);
				menuItem.PerformClick();
				editor = Application.OpenForms.OfType<FolderSelectionForm>().Single();
				Assert.Equal(new[] { "C:\\two" }, Texts(Ui.Get<ListView>(editor, "primaryListView")));
			});
		}

		/// <summary>
		/// The only drive here is "/", labelled "/". A folder saved as "C:\" + rest with that label
		/// is moved by LoadLibraryFolders/LoadExcludedFolders to the drive's root, "/" + rest, as a saved folder is
		/// moved to its drive's new letter on Windows; so the start scans a real folder. The
		/// picture's name holds a backslash, as every Windows path does, since the list builder
		/// cuts paths at their last one.
		/// </summary>
		[Fact]
		public void M02_StartReadsDrivesAndFoldersAndScansTheLibraryWithoutAnIndex()
		{
			InScratch(dir =>
			{
				string end = ResourceLookup.GetString(21805);
				string picture = dir + "/lib/T1/G1/x\\a" + ResourceLookup.GetString(20602);
				Directory.CreateDirectory(dir + "/lib/T1/G1");
				Directory.CreateDirectory(dir + "/other");
				File.WriteAllText(picture, "");
				File.WriteAllText(dir + "/lib/T1/G1/notes.txt", "");
				Settings.Default.Favorites = "C:\\" + dir.Substring(1) + "/lib/|/" + end;
				Settings.Default.Exceptions = "C:\\" + dir.Substring(1) + "/other|/" + end;

				MainForm2 main = Ui.StartMain();

				Assert.Contains(CatalogScanner.DriveEntries, d => d.Code == "/" && d.IsAvailable);
				Assert.Equal(dir + "/lib/", CatalogScanner.LibraryFolders.Single().Code);
				Assert.True(CatalogScanner.ExcludedFolders.Single().IsAvailable);
				Assert.Equal(new[] { picture }, Ui.Get<List<string>>(main, "filePaths"));
				Assert.True(Ui.Get<bool>(main, "indexOutdated"));
			});
		}

		[Fact]
		public void M02_ListsGroupThePicturesByLibraryRootAndTitle()
		{
			// The list builder cuts a path below its library root at hidden string 1586 (the
			// separator, "#1586" here), so the names below the root carry it.
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				CatalogScanner.LibraryFolders.Add(new CatalogScanner.DriveEntry { Code = "C:\\lib\\", Name = "L", IsAvailable = true });
				string t1 = "C:\\lib\\A\\#1586T1\\", t2 = "C:\\lib\\A\\#1586T2\\";
				Ui.Get<List<string>>(main, "filePaths").AddRange(new[] { t1 + "#1586G1\\a.png", t1 + "#1586G2\\b.png", t2 + "#1586G1\\c.png" });

				Ui.Call(main, "RebuildLists");

				Func<string, IEnumerable<(string, int, int)>> list = name =>
					Ui.Get<List<MainForm2.ImageEntry>>(main, name).Select(e => (e.Name, e.FirstIndex, e.LastIndex));
				Assert.Equal(new[] { ("C:\\lib\\A", 0, 2) }, list("entries"));
				Assert.Equal(new[] { (t1, 0, 1), (t2, 2, 2) }, list("entries2"));
			});
		}

		[Fact]
		public void M02_AListBuildThatFailsKeepsNoHalfBuiltListAndShowsTheError()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				CatalogScanner.LibraryFolders.Add(new CatalogScanner.DriveEntry { Code = "C:\\lib\\", Name = "L", IsAvailable = true });
				List<string> filePaths = Ui.Get<List<string>>(main, "filePaths");
				// "x" is too short for a path.
				filePaths.AddRange(new[] { "C:\\lib\\A\\#1586T1\\#1586G1\\a.png", "x" });

				Ui.Call(main, "RebuildLists");

				Assert.Empty(filePaths);
				Assert.Empty(Ui.Get<List<MainForm2.ImageEntry>>(main, "entries"));
				Assert.Empty(Ui.Get<List<MainForm2.ImageEntry>>(main, "entries2"));
				Assert.Equal("#19597", Ui.Status(main));
			});
		}

		[Fact]
		public void M02_TheScanTakesReadOnlyFoldersAndSkipsHiddenOnes()
		{
			InScratch(dir =>
			{
				string picture = "/a" + ResourceLookup.GetString(20602);
				foreach (string folder in new[] { "lib/.hidden", "lib/plain", "lib/read-only" })
				{
					Directory.CreateDirectory(folder);
					File.WriteAllText(folder + picture, "");
				}
				DirectoryInfo readOnly = new DirectoryInfo("lib/read-only");
				readOnly.Attributes |= FileAttributes.ReadOnly;
				try
				{
					MainForm2 main = Ui.StartMain();
					Ui.Call(main, "ScanDirectoryRecursive", dir + "/lib", new List<string>());
					Assert.Equal(new[] { dir + "/lib/plain" + picture, dir + "/lib/read-only" + picture }, Ui.Get<List<string>>(main, "filePaths"));
				}
				finally
				{
					readOnly.Attributes &= ~FileAttributes.ReadOnly;
				}
			});
		}

		/// <summary>
		/// The saved index is read line by line: folder lines and title lines, each starting with
		/// its hidden marker (19638, 19641), and picture lines. The reader takes a name from a line
		/// after its first character, so with the stand-in markers the names keep the rest of the
		/// marker; Listed gives the name read from a line with the given marker.
		/// </summary>
		private static string Listed(int marker, string name) => (ResourceLookup.GetString(marker) + name).Substring(1);

		/// <summary>Reads the given index lines as the start does, cancelled if still running after 5 s.</summary>
		private static void ReadIndex(MainForm2 main, params string[] lines)
		{
			Ui.Get<List<string>>(main, "filePaths").AddRange(lines);
			using (Timer guard = new Timer { Interval = 5000 })
			{
				guard.Tick += (s, e) => Ui.Set(main, "cancelRequested", true);
				guard.Start();
				Ui.Call(main, "LoadListing");
			}
		}

		private static (string, int, int)[] List(MainForm2 main, string name) =>
			Ui.Get<List<MainForm2.ImageEntry>>(main, name).Select(e => (e.Name, e.FirstIndex, e.LastIndex)).ToArray();

		[Fact]
		public void M02_AnIndexFolderOnAKnownDriveLabelIsReadOnceUnderTheDrivesLetter()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				string line = ResourceLookup.GetString(19638) + "Pictures\\lib\\A";
				// The label is the text between the line's first character and its first backslash.
				CatalogScanner.DriveEntries.Add(new CatalogScanner.DriveEntry { Code = "D:\\", Name = line.Substring(1, line.IndexOf('\\') - 1), IsAvailable = true });

				ReadIndex(main, line);

				Assert.Equal(new[] { (Listed(19638, "D:\\lib\\A"), 0, -1) }, List(main, "entries"));
			});
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void M02_IndexPicturesWithoutASubfolderLineStayInTheirSection(bool titlesOnly)
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				Settings.Default.TitlesOnlyView = titlesOnly;
				string a = Listed(19638, "C:\\lib\\A"), b = Listed(19638, "C:\\lib\\B"), separator = ResourceLookup.GetString(1586);
				CatalogScanner.LibraryFolders.Add(new CatalogScanner.DriveEntry { Code = a.Substring(0, a.IndexOf('\\') + 1), Name = "L", IsAvailable = true });
				string folder = ResourceLookup.GetString(19638), title = ResourceLookup.GetString(19641);

				if (titlesOnly)
				{
					ReadIndex(main, folder + "C:\\lib\\A", "a.png", folder + "C:\\lib\\B", "b.png");
					Assert.Equal(new[] { a + separator + "a.png", b + separator + "b.png" }, Ui.Get<List<string>>(main, "filePaths"));
					Assert.Equal(new[] { (a, 0, 0), (b, 1, 1) }, List(main, "entries2"));
					return;
				}
				ReadIndex(main, folder + "C:\\lib\\A", title + "T1", "a.png", folder + "C:\\lib\\B", title + "T2", "b.png");
				string t1 = a + separator + Listed(19641, "T1"), t2 = b + separator + Listed(19641, "T2");
				Assert.Equal(new[] { t1 + separator + "a.png", t2 + separator + "b.png" }, Ui.Get<List<string>>(main, "filePaths"));
				Assert.Equal(new[] { (a, 0, 0), (b, 1, 1) }, List(main, "entries"));
				Assert.Equal(new[] { (t1, 0, 0), (t2, 1, 1) }, List(main, "entries2"));
			});
		}

		[Fact]
		public void M02_AnIndexThatCannotBeReadKeepsNoListAndShowsTheError()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				string folder = ResourceLookup.GetString(19638);
				// A folder line without a backslash cannot be read.
				ReadIndex(main, folder + "C:\\lib\\A", "a.png", folder + "A");

				Assert.Empty(Ui.Get<List<string>>(main, "filePaths"));
				Assert.Empty(List(main, "entries"));
				Assert.Equal("#19597", Ui.Status(main));
			});
		}

		[Theory]
		[InlineData(true, 50000)]
		[InlineData(false, 50002)]
		public void M02_UnregisteredScanStopsAt50000Pictures(bool unregistered, int count)
		{
			InScratch(dir =>
			{
				Directory.CreateDirectory("lib/G1");
				foreach (string name in new[] { "a", "b", "c" })
					File.WriteAllText("lib/G1/" + name + ResourceLookup.GetString(20602), "");
				MainForm2 main = Ui.StartMain();
				List<string> filePaths = Ui.Get<List<string>>(main, "filePaths");
				filePaths.AddRange(Enumerable.Repeat("x", 49999));
				CatalogScanner.EnableScanning = unregistered;

				Ui.Call(main, "ScanDirectoryRecursive", dir + "/lib", new List<string>());

				Assert.Equal(count, filePaths.Count);
			});
		}

		[Fact]
		public void M03_PickingALibraryRootFillsTheTitlesAndClearEmptiesThem()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				Library(main, false);
				Ui.Call(main, "RebuildLibraryMenu");
				ToolStripMenuItem root = (ToolStripMenuItem)TitlesMenu(main, 19349).DropDownItems[0];
				Assert.Equal(new[] { "T1", "T2" }, root.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

				root.PerformClick();
				Assert.Equal(new[] { "C:\\lib\\A\\T1", "C:\\lib\\A\\T2" }, Tiles(main));
				Assert.True(root.Checked);

				TitlesMenu(main, 19349).DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
				Assert.Empty(Tiles(main));
				Assert.False(root.Checked);
				// Clearing disposes every tile and picture of the three panels, not every other one.
				foreach (string panel in new[] { "leftPanel", "rightPanel", "thumbnailPanel" })
					Assert.Empty(Ui.Get<FlowLayoutPanel>(main, panel).Controls);
			});
		}

		[Fact]
		public void TitlesOnlyViewListsEveryTitleAndItsAllItemShowsThem()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				Settings.Default.TitlesOnlyView = true;
				Library(main, true);
				Ui.Call(main, "RebuildLibraryMenu");
				ToolStripItemCollection items = TitlesMenu(main, 19334).DropDownItems;
				Assert.Equal("C:\\lib\\A", items[2].Tag);

				items[0].PerformClick();
				Assert.Equal(new[] { "C:\\lib\\A" }, Tiles(main));
			});
		}

		[Fact]
		public void M41_IndexTickIsDisabledOnceTheIndexFileIsGone()
		{
			InScratch(dir =>
			{
				string index = ResourceLookup.GetString(2303);
				File.WriteAllText(index, "");
				MainForm2 main = Ui.StartMain();
				Assert.False(Ui.Get<bool>(main, "indexOutdated"));
				ToolStripMenuItem tools = Ui.Get<ToolStripMenuItem>(main, "toolsMenu");
				ToolStripMenuItem tick = Ui.Get<ToolStripMenuItem>(main, "useSavedIndexMenuItem");

				tools.ShowDropDown();
				tools.HideDropDown();
				Assert.True(tick.Enabled);
				File.Delete(index);
				tools.ShowDropDown();
				tools.HideDropDown();
				Assert.False(tick.Enabled);
			});
		}

		/// <summary>Runs body on a UI thread in a fresh current directory, with default settings.</summary>
		private static void InScratch(Action<string> body)
		{
			Ui.InScratchFolder(dir => Ui.Run(() =>
			{
				Ui.Reset();
				body(dir);
			}));
		}

		/// <summary>Picks a folder in the editor's folder dialog as a user would, then clicks OK.</summary>
		private static void AddFolder(Form editor, string path)
		{
			Ui.Get<FolderBrowserDialog>(editor, "folderBrowserDialog").SelectedPath = path;
			Ui.Answer(DialogResult.OK, () => Ui.Get<Button>(editor, "addButton").PerformClick());
		}

		private static string[] Texts(ListView list)
		{
			return list.Items.Cast<ListViewItem>().Select(i => i.Text.Replace(ResourceLookup.GetString(1586), "")).ToArray();
		}

		/// <summary>
		/// The lists the start would build on Windows from C:\lib\ holding A\T1\G1, A\T1\G2 and
		/// A\T2\G1 (one picture each); the folders and pictures exist as flat names here. In titles
		/// only view the titles are A's own folder level.
		/// </summary>
		private static void Library(MainForm2 main, bool titlesOnly)
		{
			string[] pictures = { "C:\\lib\\A\\T1\\G1\\a.png", "C:\\lib\\A\\T1\\G2\\b.png", "C:\\lib\\A\\T2\\G1\\c.png" };
			foreach (string folder in new[] { "C:\\lib\\A", "C:\\lib\\A\\T1", "C:\\lib\\A\\T2" })
				Directory.CreateDirectory(folder);
			foreach (string picture in pictures)
				using (var image = new System.Drawing.Bitmap(40, 30))
					image.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			CatalogScanner.LibraryFolders.Add(new CatalogScanner.DriveEntry { Code = "C:\\lib\\", Name = "L", IsAvailable = true });
			Ui.Get<List<string>>(main, "filePaths").AddRange(pictures);
			List<MainForm2.ImageEntry> entries = Ui.Get<List<MainForm2.ImageEntry>>(main, "entries");
			List<MainForm2.ImageEntry> entries2 = Ui.Get<List<MainForm2.ImageEntry>>(main, "entries2");
			if (titlesOnly)
			{
				entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A", FirstIndex = 0, LastIndex = 2 });
				return;
			}
			entries.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A", FirstIndex = 0, LastIndex = 2 });
			entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A\\T1", FirstIndex = 0, LastIndex = 1 });
			entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A\\T2", FirstIndex = 2, LastIndex = 2 });
		}

		private static ToolStripMenuItem TitlesMenu(MainForm2 main, int title)
		{
			return Ui.Get<MenuStrip>(main, "mainMenu").Items.OfType<ToolStripMenuItem>().Single(i => i.Text == ResourceLookup.GetString(title));
		}

		private static string[] Tiles(MainForm2 main)
		{
			return Ui.Get<FlowLayoutPanel>(main, "leftPanel").Controls.Cast<Control>().Where(c => c.Visible).Select(c => (string)c.Tag).ToArray();
		}
	}
}
