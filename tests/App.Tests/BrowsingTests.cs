/*
 * Drives the main window through browsing on a generated picture library. Browse writes titles,
 * gallery folders and picture files to disk, fills the window's path and title lists to match,
 * switches to the all-titles view and hands the window to a test body. OpenTitle then gives the
 * window the gallery-folder list for one title and shows its first page, after which tests click
 * tiles, press keys and use menus through the small helpers below. Every test runs inside Ui.Run
 * on a fresh scratch folder. Assertions read back the visible tiles' Tag paths, button visibility,
 * the history menus and the status text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// Browsing (M04-M15). The start cannot list titles here (library roots are drive paths and
	/// the list builder cuts paths at hidden strings), so each test starts the main window, then
	/// gives it the lists the start builds on Windows for a library C:\lib\T001\G001\p001.png...
	/// whose backslash paths are plain file and folder names in a scratch current directory. In
	/// titles-only view (the mode whose titles are a library root's first folder level, as here)
	/// it runs the start's last step, the titles menu, and picks its item that shows all titles.
	/// </summary>
	public class BrowsingTests
	{
		/// <summary>
		/// Builds titles × galleries × pictures files named T001…, G001…, p001.png. A call with (1,
		/// 2, 3) gives six paths: indices 0–2 in G001, 3–5 in G002, and one title entry spanning
		/// 0–5. The window is started before the lists are filled, and the lists fetched below are
		/// that window's own lists, so the additions change what it browses.
		/// </summary>
		private static void Browse(int titles, int galleries, int pictures, Action<MainForm2> body)
		{
			Ui.InScratchFolder(dir => Ui.Run(() =>
			{
				Ui.Reset();
				// Set before StartMain so the window is created in titles-only view.
				Settings.Default.TitlesOnlyView = true;
				MainForm2 form = Ui.StartMain();
				// The one library root that every generated path starts with; its Code ends in a
				// backslash, so each title path sits directly beneath it.
				CatalogScanner.LibraryFolders.Add(new CatalogScanner.DriveEntry { Code = @"C:\lib\", Name = "", IsAvailable = true });
				List<string> files = Ui.Get<List<string>>(form, "filePaths");
				List<MainForm2.ImageEntry> titleList = Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2");
				for (int t = 1; t <= titles; t++)
				{
					string title = @"C:\lib\T" + t.ToString("000");
					// Records where this title's files begin in filePaths, so its entry covers
					// exactly the files added during this iteration.
					int first = files.Count;
					for (int g = 1; g <= galleries; g++)
					{
						string gallery = title + @"\G" + g.ToString("000");
						Directory.CreateDirectory(gallery);
						for (int p = 1; p <= pictures; p++)
						{
							files.Add(gallery + @"\p" + p.ToString("000") + ".png");
							// Widths run from 40 to 46 with the picture number (p = 8 gives 41),
							// and each file is a real bitmap the window can load.
							using (Bitmap picture = new Bitmap(40 + p % 7, 30))
								picture.Save(files[files.Count - 1]);
						}
					}
					// Makes the title folder even when galleries is 0, where no gallery folder
					// would have created it.
					Directory.CreateDirectory(title);
					// LastIndex is inclusive: for the first title with 2 galleries of 3 pictures
					// it is 5. With 0 galleries it comes out one below FirstIndex.
					titleList.Add(new MainForm2.ImageEntry { Name = title, FirstIndex = first, LastIndex = files.Count - 1 });
				}
				// Rebuilds the main menu, which the Single lookups below then search. Single
				// throws if the top item or its show-all item is missing or repeated, so setup
				// fails before body runs.
				Ui.Call(form, "RebuildLibraryMenu");
				Ui.Get<MenuStrip>(form, "mainMenu").Items.OfType<ToolStripMenuItem>().Single(i => i.Text == ResourceLookup.GetString(19334))
					.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == ResourceLookup.GetString(19295)).PerformClick();
				// The body runs inside the same scratch-folder scope, so the files made above
				// exist for all of it.
				body(form);
			}));
		}

		/// <summary>
		/// Opening a title stops here where its gallery folders are listed (FindRepeatedEntries
		/// keeps only paths whose second and third characters equal hidden string 19592), so the
		/// test sets the list that opening it gives on Windows and shows its first page with the
		/// panel's paging button.
		/// </summary>
		private static void OpenTitle(MainForm2 form, int index)
		{
			// index is the tile's position among all of leftPanel's controls, hidden ones
			// included. Clicking it opens the title as a user would; the gallery list that click
			// produces is then replaced below.
			Control tile = Panel(form, "leftPanel").Controls[index];
			Click(tile);
			string title = tile.Tag.ToString();
			List<string> files = Ui.Get<List<string>>(form, "filePaths");
			List<MainForm2.ImageEntry> list = new List<MainForm2.ImageEntry>();
			// Groups consecutive files with the same parent folder into one entry, so it relies on
			// each folder's files being adjacent in filePaths, as Browse adds them. For G001 at
			// 0–2 and G002 at 3–5 the list is {G001: 0–2, G002: 3–5}.
			for (int i = 0; i < files.Count; i++)
			{
				string folder = files[i].Substring(0, files[i].LastIndexOf('\\'));
				// The appended backslash stops a title such as C:\lib\T01 from taking folders of
				// C:\lib\T010.
				if (!folder.StartsWith(title + @"\"))
					continue;
				// A further file in the last entry's folder extends that entry; the entry is
				// replaced whole, keeping its FirstIndex and taking the new LastIndex.
				if (list.Count > 0 && list[list.Count - 1].Name == folder)
					list[list.Count - 1] = new MainForm2.ImageEntry { Name = folder, FirstIndex = list[list.Count - 1].FirstIndex, LastIndex = i };
				else
					list.Add(new MainForm2.ImageEntry { Name = folder, FirstIndex = i, LastIndex = i });
			}
			Ui.Set(form, "galleryFolderEntries", list);
			// OnClick is invoked directly because PerformClick does nothing on a button that
			// cannot be selected. This button is hidden while the first page is shown, as M06
			// asserts.
			Ui.Call(Ui.Get<Button>(form, "PrevRightButton"), "OnClick", EventArgs.Empty);
		}

		/// <summary>
		/// Tag strings for titles first through first + count - 1; Titles(101, 11) gives T101 to
		/// T111, compared in order against the shown tiles' Tags.
		/// </summary>
		private static IEnumerable<object> Titles(int first, int count) =>
			Enumerable.Range(first, count).Select(t => @"C:\lib\T" + t.ToString("000"));

		private static FlowLayoutPanel Panel(MainForm2 form, string name) => Ui.Get<FlowLayoutPanel>(form, name);

		/// <summary>
		/// Counts only visible controls, so paging is measured by what is shown, not by every
		/// control the panel holds.
		/// </summary>
		private static Control[] Shown(MainForm2 form, string panel) =>
			Panel(form, panel).Controls.Cast<Control>().Where(c => c.Visible).ToArray();

		/// <summary>
		/// Raises the control's mouse-click handler directly, as a single click at (5, 5) with the
		/// given button.
		/// </summary>
		private static void Click(Control tile, MouseButtons button = MouseButtons.Left) =>
			Ui.Call(tile, "OnMouseClick", new MouseEventArgs(button, 1, 5, 5, 0));

		private static void Press(Control control, Keys key) =>
			Ui.Call(control, "OnPreviewKeyDown", new PreviewKeyDownEventArgs(key));

		private static void Item(MainForm2 form, string name) => Ui.Get<ToolStripMenuItem>(form, name).PerformClick();

		/// <summary>Right-clicks a tile or picture, which puts its path on the context menu.</summary>
		private static void ContextMenuOn(MainForm2 form, Control target)
		{
			// Picture boxes are driven on mouse down and tiles on mouse click, so the right press
			// goes through whichever handler each kind uses.
			if (target is PictureBox)
				Ui.Call(target, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			else
				Click(target, MouseButtons.Right);
			// Closed at once so no popup stays open; the path it was given remains for the menu
			// item clicked next.
			Ui.Get<ContextMenuStrip>(form, "galleryFolderContextMenu").Close();
		}

		[Fact]
		public void M04_NextAndPreviousButtonsPageThroughTheTitles()
		{
			// 111 titles give one full page of 100 and a second page of 11.
			Browse(111, 1, 1, form =>
			{
				Button next = Ui.Get<Button>(form, "NextLeftButton");
				Button previous = Ui.Get<Button>(form, "PrevLeftButton");
				Assert.Equal(100, Shown(form, "leftPanel").Length);
				// On the first page the previous button is hidden.
				Assert.False(previous.Visible);

				next.PerformClick();
				Assert.Equal(Titles(101, 11), Shown(form, "leftPanel").Select(c => c.Tag));
				// The last page hides the next button.
				Assert.False(next.Visible);

				previous.PerformClick();
				Assert.Equal(100, Shown(form, "leftPanel").Length);
				Assert.Equal(@"C:\lib\T001", Shown(form, "leftPanel")[0].Tag);
				Assert.True(next.Visible);
				Assert.False(previous.Visible);

				// The buttons page through a search too: "0" is in every title but T111.
				TextBox search = Ui.Get<TextBox>(form, "searchTextBox");
				search.Text = "0";
				Ui.Call(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
				// The search matches 110 titles, so page two holds T101–T110.
				next.PerformClick();
				Assert.Equal(Titles(101, 10), Shown(form, "leftPanel").Select(c => c.Tag));
			});
		}

		[Fact]
		public void M05_EnterInTheSearchBoxShowsTheMatchingTitlesAndEscapeClearsIt()
		{
			Browse(12, 1, 1, form =>
			{
				TextBox search = Ui.Get<TextBox>(form, "searchTextBox");
				// Title paths use a capital T, so finding T010–T012 with "t01" shows that matching
				// ignores case; T001 has no "t01" and stays out.
				search.Text = "t01";
				Ui.Call(search, "OnKeyDown", new KeyEventArgs(Keys.Return));
				Assert.Equal(new[] { @"C:\lib\T010", @"C:\lib\T011", @"C:\lib\T012" }, Shown(form, "leftPanel").Select(c => c.Tag));

				// Escape empties the search box.
				Ui.Call(search, "OnKeyDown", new KeyEventArgs(Keys.Escape));
				Assert.Equal("", search.Text);
			});
		}

		[Fact]
		public void M06_AnOpenedTitleFillsTheRightPanelWithItsGalleryFoldersAHundredAPage()
		{
			// 101 gallery folders of one picture each: G001–G100 fill the first page and G101 is
			// alone on the second.
			Browse(1, 101, 1, form =>
			{
				OpenTitle(form, 0);
				Button down = Ui.Get<Button>(form, "NextRightButton");
				Button up = Ui.Get<Button>(form, "PrevRightButton");
				Assert.Equal(100, Shown(form, "rightPanel").Length);
				Assert.Equal(@"C:\lib\T001\G001", Shown(form, "rightPanel")[0].Tag);
				Assert.False(up.Visible);

				down.PerformClick();
				Assert.Equal(new[] { @"C:\lib\T001\G101" }, Shown(form, "rightPanel").Select(c => c.Tag));
				Assert.False(down.Visible);

				up.PerformClick();
				Assert.Equal(100, Shown(form, "rightPanel").Length);
				Assert.True(down.Visible);
			});
		}

		[Fact]
		public void M07_AnOpenedGalleryFolderFillsTheStripFiftyPicturesAPage()
		{
			// 101 pictures at 50 a page give pages p001–p050, p051–p100 and p101.
			Browse(1, 1, 101, form =>
			{
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				Button next = Ui.Get<Button>(form, "nextButton");
				Button back = Ui.Get<Button>(form, "backButton");
				Assert.Equal(50, Shown(form, "thumbnailPanel").Length);
				Assert.Equal(@"C:\lib\T001\G001\p001.png", Shown(form, "thumbnailPanel")[0].Tag);

				next.PerformClick();
				Assert.Equal(@"C:\lib\T001\G001\p051.png", Shown(form, "thumbnailPanel")[0].Tag);
				next.PerformClick();
				Assert.Equal(new[] { @"C:\lib\T001\G001\p101.png" }, Shown(form, "thumbnailPanel").Select(c => c.Tag));
				Assert.False(next.Visible);

				// Back returns one page, to p051–p100, not to the start.
				back.PerformClick();
				Assert.Equal(50, Shown(form, "thumbnailPanel").Length);
				Assert.Equal(@"C:\lib\T001\G001\p051.png", Shown(form, "thumbnailPanel")[0].Tag);
			});
		}

		[Fact]
		public void M07_APictureThatFailsToLoadLeavesTheNextPageReachable()
		{
			// 51 pictures: a full first page, and p051 alone on the second.
			Browse(1, 1, 51, form =>
			{
				// Overwritten after Browse made it, so the path is still listed but cannot load.
				File.WriteAllText(@"C:\lib\T001\G001\p010.png", "not a picture");
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				Button next = Ui.Get<Button>(form, "nextButton");
				// The unloadable picture gets no tile, leaving 49, and the next button stays
				// visible because a 51st picture exists.
				Assert.Equal(49, Shown(form, "thumbnailPanel").Length);
				Assert.True(next.Visible);

				next.PerformClick();
				Assert.Equal(new[] { @"C:\lib\T001\G001\p051.png" }, Shown(form, "thumbnailPanel").Select(c => c.Tag));
			});
		}

		[Fact]
		public void M07_AGalleryFolderOpenedFromTheHistoryWhileAPageLoadsKeepsItsOwnButtons()
		{
			// Two galleries of 52 pictures each, so both have a second page.
			Browse(1, 2, 52, form =>
			{
				OpenTitle(form, 0);
				Control[] galleries = Shown(form, "rightPanel");
				Button next = Ui.Get<Button>(form, "nextButton");
				// Opening G001, then G002, then going back shows G001 and leaves G002 on the
				// forward list; the next button then pages G001.
				Click(galleries[0]);
				Click(galleries[1]);
				Ui.Get<Button>(form, "historyBackButton").PerformClick();
				// Once G001's second page has begun to load, G002 is picked from the forward list.
				FlowLayoutPanel strip = Panel(form, "thumbnailPanel");
				ControlEventHandler pickForward = null;
				// Removes itself on the first tile added, so the pick happens once. BeginInvoke
				// queues it on the form's message loop rather than running it inside the
				// ControlAdded callback.
				pickForward = (s, e) =>
				{
					strip.ControlAdded -= pickForward;
					form.BeginInvoke(new Action(() => Ui.Get<ContextMenuStrip>(form, "historyForwardMenu").Items[0].PerformClick()));
				};
				strip.ControlAdded += pickForward;
				next.PerformClick();

				Assert.Equal(@"C:\lib\T001\G002\p001.png", Shown(form, "thumbnailPanel")[0].Tag);
				Assert.True(next.Visible);
				// The next button's Tag names the gallery it pages, so it must have moved to G002
				// along with the strip.
				Assert.Equal(@"C:\lib\T001\G002", next.Tag);
			});
		}

		[Fact]
		public void M07_AGalleryFolderThatIsGoneIsReportedAndLeavesTheStripEmpty()
		{
			Browse(1, 2, 1, form =>
			{
				OpenTitle(form, 0);
				// Deleted after the gallery list was built, so its tile is still there to click.
				Directory.Delete(@"C:\lib\T001\G002");
				Click(Shown(form, "rightPanel")[1]);
				Assert.Empty(Shown(form, "thumbnailPanel"));
				Assert.StartsWith("Chunk not found.", Ui.Status(form));
			});
		}

		[Fact]
		public void M08_OpeningAPictureOrAFolderRunsToTheShellAndReportsItsFailure()
		{
			// Two galleries of two pictures: the second picture and the second gallery give
			// separate targets for the menu items below.
			Browse(1, 2, 2, form =>
			{
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				// A left click opens the picture; there is no shell to open it with here.
				Ui.Call(Shown(form, "thumbnailPanel")[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Assert.Equal("#23191", Ui.Status(form));

				// "Open" on a gallery folder opens its first picture: the launch fails (23493),
				// not the search for a picture (23316).
				ContextMenuOn(form, Shown(form, "rightPanel")[1]);
				Item(form, "openMenuItem");
				Assert.Equal("#23493", Ui.Status(form));

				// "Open folder" hands the picture's folder to the shell and ignores its failure:
				// the status is left as it was.
				ContextMenuOn(form, Shown(form, "thumbnailPanel")[1]);
				Item(form, "openFolderMenuItem");
				Assert.Equal("#23493", Ui.Status(form));
			});
		}

		[Fact]
		public void M08_OpenOnAGalleryFolderWithNoLoadablePictureReportsThatNoneWasFound()
		{
			Browse(1, 1, 2, form =>
			{
				OpenTitle(form, 0);
				// Every listed picture is overwritten with text, so none in the folder loads.
				foreach (string picture in Ui.Get<List<string>>(form, "filePaths"))
					File.WriteAllText(picture, "not a picture");
				ContextMenuOn(form, Shown(form, "rightPanel")[0]);
				Item(form, "openMenuItem");
				Assert.Equal("#23316", Ui.Status(form));
			});
		}

		[Fact]
		public void M09_ShowInFolderReportsThatTheShellCouldNotBeStarted()
		{
			Browse(1, 1, 1, form =>
			{
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				ContextMenuOn(form, Shown(form, "thumbnailPanel")[0]);
				// Answers each box the action opens with OK and returns one entry per box; exactly
				// one box must appear.
				string[] boxes = Ui.Answer(DialogResult.OK, () => Item(form, "showInFolderMenuItem"));
				Assert.Single(boxes);
			});
		}

		[Fact]
		public void M10_SendByMailReportsTheMailFailure()
		{
			Browse(1, 1, 1, form =>
			{
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				ContextMenuOn(form, Shown(form, "thumbnailPanel")[0]);
				Item(form, "sendByEmailMenuItem");
				Assert.Equal("#27419", Ui.Status(form));
			});
		}

		[Fact]
		public void M11_BackAndForwardReopenTheGalleriesSeenAndTheirListsHoldThem()
		{
			// Three galleries of one picture each, so each strip's first Tag names its gallery.
			Browse(1, 3, 1, form =>
			{
				OpenTitle(form, 0);
				Control[] galleries = Shown(form, "rightPanel");
				ContextMenuStrip backList = Ui.Get<ContextMenuStrip>(form, "historyBackMenu");
				ContextMenuStrip forwardList = Ui.Get<ContextMenuStrip>(form, "historyForwardMenu");
				Func<ContextMenuStrip, object[]> listed = list => list.Items.Cast<ToolStripItem>().Select(i => i.Tag).ToArray();
				Func<object> strip = () => Shown(form, "thumbnailPanel")[0].Tag;
				// After G001, G001, G002, G003 the back list holds G002 then G001, newest first,
				// with G001 only once.
				Click(galleries[0]);
				Click(galleries[0]);
				Click(galleries[1]);
				Click(galleries[2]);
				Assert.Equal(new[] { galleries[1].Tag, galleries[0].Tag }, listed(backList));

				// Back shows G002 and puts G003 on the forward list.
				Ui.Get<Button>(form, "historyBackButton").PerformClick();
				Assert.Equal(@"C:\lib\T001\G002\p001.png", strip());
				Assert.Equal(new[] { galleries[2].Tag }, listed(forwardList));

				// Going forward to G003 uses up the forward list.
				Ui.Get<Button>(form, "historyForwardButton").PerformClick();
				Assert.Equal(@"C:\lib\T001\G003\p001.png", strip());
				Assert.Empty(listed(forwardList));

				// The list button drops the back list open.
				Ui.Get<Button>(form, "historyBackListButton").PerformClick();
				Assert.True(backList.Visible);
				// Picking item 1 jumps two steps back, to G001: G002 and G003 both move to the
				// forward list in that order, and the back list empties.
				backList.Items[1].PerformClick();
				Assert.Equal(@"C:\lib\T001\G001\p001.png", strip());
				Assert.Empty(listed(backList));
				Assert.Equal(new[] { galleries[1].Tag, galleries[2].Tag }, listed(forwardList));
			});
		}

		[Fact]
		public void M11_BackAndForwardListsWhoseTopsNameTheSameGalleryStillOpenTheOnePicked()
		{
			// 51 pictures per gallery, so the next button below has a second page to show.
			Browse(1, 2, 51, form =>
			{
				OpenTitle(form, 0);
				Control[] galleries = Shown(form, "rightPanel");
				ContextMenuStrip backList = Ui.Get<ContextMenuStrip>(form, "historyBackMenu");
				ContextMenuStrip forwardList = Ui.Get<ContextMenuStrip>(form, "historyForwardMenu");
				Func<object> strip = () => Shown(form, "thumbnailPanel")[0].Tag;
				// G002 opened twice: the gallery shown also tops the back list.
				Click(galleries[0]);
				Click(galleries[1]);
				Click(galleries[1]);
				// Item 0 names G002, the gallery on show, so item 1 is G001; the pick must open
				// G001 and leave only G002 forward.
				backList.Items[1].PerformClick();
				Assert.Equal(@"C:\lib\T001\G001\p001.png", strip());
				Assert.Equal(new[] { galleries[1].Tag }, forwardList.Items.Cast<ToolStripItem>().Select(i => i.Tag));

				// A next page and back again: the gallery shown also tops the forward list.
				Ui.Get<Button>(form, "nextButton").PerformClick();
				Ui.Get<Button>(form, "historyBackButton").PerformClick();
				// Picking the second forward item must open G002's first page and empty the
				// forward list.
				forwardList.Items[1].PerformClick();
				Assert.Equal(@"C:\lib\T001\G002\p001.png", strip());
				Assert.Empty(forwardList.Items);
			});
		}

		[Fact]
		public void M12_AGalleryTileCyclesItsPicturesWhileItsTimerRuns()
		{
			// Two galleries of four pictures, so a cycling tile has four paths to draw from.
			Browse(1, 2, 4, form =>
			{
				OpenTitle(form, 0);
				EntryControl tile = (EntryControl)Shown(form, "rightPanel")[1];
				// A left-button release on the tile's picture arms the cycling that the timer
				// ticks below drive.
				Ui.Call(tile.Picture, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
				Ui.Call(form.RightTimer, "OnTick", EventArgs.Empty);
				string first = tile.GetImagePath();
				// Each tick draws one of the folder's pictures at random: soon another comes up.
				for (int i = 0; i < 50 && tile.GetImagePath() == first; i++)
					Ui.Call(form.RightTimer, "OnTick", EventArgs.Empty);
				Assert.StartsWith(@"C:\lib\T001\G002\p", first);
				Assert.StartsWith(@"C:\lib\T001\G002\p", tile.GetImagePath());
				Assert.NotEqual(first, tile.GetImagePath());

				// A double click on the picture stops the timer.
				Ui.Call(tile.Picture, "OnDoubleClick", EventArgs.Empty);
				Assert.False(form.RightTimer.Enabled);
			});
		}

		[Fact]
		public void M13_KeysMoveWithinAndBetweenThePanels()
		{
			Browse(1, 2, 1, form =>
			{
				OpenTitle(form, 0);
				FlowLayoutPanel right = Panel(form, "rightPanel");
				FlowLayoutPanel strip = Panel(form, "thumbnailPanel");
				Click(right.Controls[0]);

				// Right arrow moves from G001 to G002 and opens G002's pictures in the strip at
				// once.
				Press(right, Keys.Right);
				Assert.Equal(@"C:\lib\T001\G002\p001.png", Shown(form, "thumbnailPanel")[0].Tag);
				Assert.True(right.Controls[1].Controls.ContainsKey("#7460"));

				// Tab moves keyboard focus from the gallery panel to the strip.
				Press(right, Keys.Tab);
				Assert.True(form.thumbnailPanelActive);

				// Return on the strip opens the selected picture, meeting the same failure as the
				// left click in M08.
				Press(strip, Keys.Return);
				Assert.Equal("#23191", Ui.Status(form));

				// Backspace empties the strip and hands focus back to the gallery panel.
				Press(strip, Keys.Back);
				Assert.Empty(Shown(form, "thumbnailPanel"));
				Assert.False(form.thumbnailPanelActive);
			});
		}

		[Fact]
		public void M14_ThumbnailSizeItemsAndTheCustomSizeResizeTheTilesAndAreSaved()
		{
			Browse(1, 1, 1, form =>
			{
				Control title = Panel(form, "leftPanel").Controls[0];
				// Large size gives 260-pixel tiles and stores TN_Size 3. Reload rereads the saved
				// settings, so the asserts after it prove the value was saved, not only set in
				// memory.
				Item(form, "largeSizeMenuItem");
				Assert.Equal(260, title.Height);
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "largeSizeMenuItem").Checked);
				Assert.False(Ui.Get<ToolStripMenuItem>(form, "smallSizeMenuItem").Checked);
				Settings.Default.Reload();
				Assert.Equal(3, Settings.Default.TN_Size);

				Item(form, "customSizeMenuItem");
				// The custom size dialog is the one open PageJumpForm, with a single NumericUpDown
				// and an OK button.
				PageJumpForm custom = Application.OpenForms.OfType<PageJumpForm>().Single();
				custom.Controls.OfType<NumericUpDown>().Single().Value = 50;
				custom.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
				// A custom value of 50 gives 217-pixel tiles and saves TN_Size 5 along with
				// Resolution 50.
				Assert.Equal(217, title.Height);
				Settings.Default.Reload();
				Assert.Equal(5, Settings.Default.TN_Size);
				Assert.Equal(50, Settings.Default.Resolution);
			});
		}

		[Fact]
		public void M15_TheTitlesPanelCollapsesStaysCollapsedOnResizeAndExpandsAgain()
		{
			Browse(1, 1, 1, form =>
			{
				SplitContainer split = Ui.Get<SplitContainer>(form, "splitContainer");
				Button toggle = Ui.Get<Button>(form, "collapseTitlesButton");
				// The expanded distance is kept to compare after expanding again.
				int open = split.SplitterDistance;
				toggle.PerformClick();
				Assert.Equal(25, split.SplitterDistance);

				// Widening the form and waiting lets the resize run; the collapsed distance must
				// survive it.
				form.Width += 200;
				Ui.Wait(100);
				Assert.Equal(25, split.SplitterDistance);

				toggle.PerformClick();
				Assert.Equal(open, split.SplitterDistance);

				// The button follows the splitter when it is dragged.
				split.SplitterDistance = open + 40;
				// Dragging the splitter 40 further moves the toggle's right edge to one pixel left
				// of the new distance: open + 40 gives open + 39.
				Assert.Equal(open + 39, toggle.Right);
			});
		}

		[Fact]
		public void SortByNameOrdersAGalleryFoldersPicturesNaturally()
		{
			Browse(1, 1, 3, form =>
			{
				// The pictures as a scan in some other order left them.
				List<string> files = Ui.Get<List<string>>(form, "filePaths");
				// Mixed case and digit counts: p10, P3 and p2.
				string[] names = { @"C:\lib\T001\G001\p10.png", @"C:\lib\T001\G001\P3.png", @"C:\lib\T001\G001\p2.png" };
				for (int i = 0; i < 3; i++)
					File.Move(files[i], files[i] = names[i]);
				OpenTitle(form, 0);
				Click(Shown(form, "rightPanel")[0]);
				ContextMenuOn(form, Shown(form, "rightPanel")[0]);
				Item(form, "sortAscMenuItem");
				// Natural order ignoring case gives p2, P3, p10; a plain ordinal sort would give
				// P3, p10, p2 instead.
				Assert.Equal(new[] { names[2], names[1], names[0] }, Shown(form, "thumbnailPanel").Select(c => c.Tag));
			});
		}
	}
}
