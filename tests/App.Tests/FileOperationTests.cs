/*
 * Each test runs through WithLibrary, which builds the scratch library, starts the main form,
 * seeds its catalogue, shows the title and gallery folder panels and opens G1 in the strip. The
 * test then picks a target by right-clicking a tile or a strip picture. It presets a folder
 * dialog's SelectedPath when the command needs a destination. It clicks the menu item through
 * Click, which lets Ui.Answer reply to any prompt. Checks then cover three places: flat names in
 * the current directory (the disk), filePaths and the entry lists (the catalogue), and the visible
 * tile tags (the panels). The right-click must come before the menu click, because the command
 * acts on the item that the right-click picked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// The context-menu commands that move, copy, delete, rename, renumber, merge and sort folders
	/// and pictures (M22-M31). Each test makes a small library in a scratch folder. Linux has no
	/// drive paths, so the folders and pictures are flat names such as "C:\lib\T1\G1\01.png" in
	/// the current directory. The start-up scan finds no drive here, so after the program's own
	/// start the catalogue is set as the scan gives it on Windows: the pictures in filePaths, the
	/// titles T1 (gallery folders G1, G2) and T2 (G3) in entries2, and the gallery folders of T1 in
	/// galleryFolderEntries (their grouping rests on the hidden string 19592).
	/// </summary>
	public class FileOperationTests
	{
		/// <summary>
		/// On Linux a backslash is an ordinary character, so each of these paths is one directory
		/// name. Dest is created by WithLibrary so that copies and moves have somewhere to go.
		/// </summary>
		private const string T1 = @"C:\lib\T1", G1 = T1 + @"\G1", G2 = T1 + @"\G2", Dest = @"C:\dest";
		/// <summary>
		/// The order fixes the filePaths indices the entries use: G1 holds 0-2, G2 holds 3-4 and
		/// T2\G3 holds 5-6, so T1 spans 0-4 and T2 spans 5-6.
		/// </summary>
		private static readonly string[] Pictures = { G1 + @"\01.png", G1 + @"\02.png", G1 + @"\03.png", G2 + @"\01.png", G2 + @"\02.png", @"C:\lib\T2\G3\01.png", @"C:\lib\T2\G3\02.png" };
		/// <summary>
		/// Expected destination paths are built as destination + Separator + leaf, joined the same
		/// way the commands join them.
		/// </summary>
		private static readonly string Separator = ResourceLookup.GetString(1586);

		[Fact]
		public void M22_MovingATitleMovesItsFolderAndTakesItsTileAway()
		{
			WithLibrary(form =>
			{
				// A right-click on left panel tile 0 (T1) makes T1 the target of the title menu.
				Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", 0), Mouse(MouseButtons.Right));
				// Click answers OK, so the dialog hands back this preset path.
				Ui.Get<FolderBrowserDialog>(form, "titleTransferDialog").SelectedPath = Dest;
				Click(form, "titleMoveToMenuItem");

				Assert.False(Directory.Exists(T1));
				// The title keeps its leaf name "T1" under Dest.
				Assert.True(Directory.Exists(Dest + Separator + "T1"));
				Assert.DoesNotContain(T1, Tags(form, "leftPanel"));
			});
		}

		[Fact]
		public void M23_MovingAPictureTakesItOutOfItsFolderAndTheStrip()
		{
			WithLibrary(form =>
			{
				// Strip picture 1 is G1\02.png, because the strip holds G1's three pictures.
				RightClickPicture(form, 1);
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = G2;
				Click(form, "folderMoveToMenuItem");

				// The file name is cut at the hidden separator, so it keeps its whole path here.
				Assert.False(File.Exists(G1 + @"\02.png"));
				Assert.True(File.Exists(G2 + Separator + G1 + @"\02.png"));
				Assert.DoesNotContain(G1 + @"\02.png", Tags(form, "thumbnailPanel"));
			});
		}

		[Fact]
		public void CopyingATitleOrAGalleryFolderKeepsTheSource()
		{
			WithLibrary(form =>
			{
				// Left tile 1 is T2, and right tile 0 (next step) is G1.
				Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", 1), Mouse(MouseButtons.Right));
				Ui.Get<FolderBrowserDialog>(form, "titleTransferDialog").SelectedPath = Dest;
				Click(form, "titleCopyToMenuItem");
				RightClickTile(form, 0);
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = Dest;
				Click(form, "folderCopyToMenuItem");

				Assert.True(Directory.Exists(@"C:\lib\T2") && Directory.Exists(Dest + Separator + "T2"));
				Assert.True(Directory.Exists(G1) && Directory.Exists(Dest + Separator + G1));
				// Copies add nothing to the catalogue, so filePaths keeps all seven paths in their
				// first order.
				Assert.Equal(Pictures, Paths(form));
			});
		}

		[Theory]
		[InlineData("titleCopyToMenuItem")]
		[InlineData("titleMoveToMenuItem")]
		public void CopyingOrMovingATitleInTitlesOnlyViewPointsItsTitlesMenuItemAtTheNewFolder(string item)
		{
			WithLibrary(form =>
			{
				// Set before TitlesMenu runs, because TitlesMenu chooses the menu by its text and
				// that text depends on this setting.
				Settings.Default.TitlesOnlyView = true;
				ToolStripMenuItem titles = TitlesMenu(form);
				// The destination lies under the library root C:\lib\, so the titles menu can list
				// it.
				Directory.CreateDirectory(@"C:\lib\Z");
				Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", 0), Mouse(MouseButtons.Right));
				Ui.Get<FolderBrowserDialog>(form, "titleTransferDialog").SelectedPath = @"C:\lib\Z";
				Click(form, item);

				// Collects the tags of every item named T1. After a copy both the old and the new
				// item remain; after a move only the new one does.
				object[] tags = titles.DropDownItems.Cast<ToolStripItem>().Where(i => i.Text == "T1").Select(i => i.Tag).ToArray();
				Assert.Contains(@"C:\lib\Z" + Separator + "T1", tags);
				Assert.Equal(item == "titleCopyToMenuItem", tags.Contains(T1));
			});
		}

		[Fact]
		public void CopyingATitlePutsItsMenuItemInNameOrderUnderTheDestination()
		{
			WithLibrary(form =>
			{
				// Library folders B (titles A1, Z1) and X (title X). The title's menu item is looked
				// up under the item named as the leaf of FindEntryPath, which cuts at the hidden
				// separator and so gives the title itself here: title X of X is found either way.
				string[] titles = { @"C:\lib\B\A1", @"C:\lib\B\Z1", @"C:\lib\X\X" };
				// Makes library folders B and X first, then the three titles inside them.
				foreach (string folder in new[] { @"C:\lib\B", @"C:\lib\X" }.Concat(titles))
					Directory.CreateDirectory(folder);
				foreach (string title in titles)
				{
					using (Bitmap bitmap = new Bitmap(20, 16))
						bitmap.Save(title + @"\01.png", ImageFormat.Png);
					// Each title gets one picture at the next filePaths index, so A1 is 7, Z1 is 8
					// and X is 9. This matches B spanning 7-8 and X spanning 9-9 in entries.
					Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2").Add(Entry(title, Paths(form).Count, Paths(form).Count));
					Paths(form).Add(title + @"\01.png");
				}
				Ui.Get<List<MainForm2.ImageEntry>>(form, "entries").AddRange(new[] { Entry(@"C:\lib\B", 7, 8), Entry(@"C:\lib\X", 9, 9) });
				ToolStripMenuItem menu = TitlesMenu(form);
				// The left panel is rebuilt from entries2: T1, T2, A1, Z1, X. That puts X at tile
				// 4.
				Ui.Call(form, "ShowTitlePage", "", "");
				Assert.Equal(titles[2], Tile(form, "leftPanel", 4).Tag);
				Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", 4), Mouse(MouseButtons.Right));
				Ui.Get<FolderBrowserDialog>(form, "titleTransferDialog").SelectedPath = @"C:\lib\B";
				Click(form, "titleCopyToMenuItem");

				ToolStripMenuItem b = menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == "B");
				// After the copy, B's submenu is in name order: A1, X, Z1.
				Assert.Equal(new[] { "A1", "X", "Z1" }, b.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal(@"C:\lib\B" + Separator + "X", b.DropDownItems[1].Tag);
			});
		}

		[Fact]
		public void MovingAPictureIntoItsOwnFolderDoesNothing()
		{
			WithLibrary(form =>
			{
				RightClickPicture(form, 1);
				// The destination is the picture's own folder G1.
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = G1;
				Click(form, "folderMoveToMenuItem");

				// The status line begins with that message, and both the file and its strip tile
				// remain.
				Assert.StartsWith(ResourceLookup.GetString(23684), Ui.Status(form));
				Assert.True(File.Exists(G1 + @"\02.png"));
				Assert.Contains(G1 + @"\02.png", Tags(form, "thumbnailPanel"));
			});
		}

		[Fact]
		public void M24_DeletingAGalleryFolderAsksAndNoKeepsIt()
		{
			WithLibrary(form =>
			{
				RightClickTile(form, 1);
				// The answer No keeps the folder. Assert.Single checks that exactly one prompt was
				// shown.
				Assert.Single(Click(form, "folderDeleteMenuItem", DialogResult.No));
				Assert.True(Directory.Exists(G2));
				Assert.Contains(G2, Tags(form, "rightPanel"));

				// In two galleries, it leaves both. The galleries menu is built as a start with a
				// library builds it.
				Ui.Call(form, "RefreshGalleryMenus", false);
				foreach (string gallery in new[] { "Trips", "Pets" })
				{
					// Answers the name prompt with the gallery's name, creating a new gallery.
					Ui.Answer(DialogResult.OK, Ui.Get<ToolStripMenuItem>(form, "titleNewGalleryMenuItem").PerformClick, gallery);
					RightClickTile(form, 1);
					// Right-clicks G2 again, then adds it to the gallery item just made, so G2
					// ends up in both galleries.
					Ui.Get<ToolStripMenuItem>(form, "folderAddToGalleryMenu").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == gallery).PerformClick();
				}
				// One scan record for each gallery that G2 joined.
				Assert.Equal(2, CatalogScanner.ScanRecords.Count);

				Assert.Single(Click(form, "folderDeleteMenuItem", DialogResult.Yes));
				Assert.False(Directory.Exists(G2));
				Assert.DoesNotContain(G2, Tags(form, "rightPanel"));
				// G2's two pictures (indices 3-4) leave filePaths, and the other five keep their
				// order.
				Assert.Equal(Pictures.Where(p => !p.StartsWith(G2)), Paths(form));
				// Deleting the folder also drops it from both galleries.
				Assert.Empty(CatalogScanner.ScanRecords);
			});
		}

		[Fact]
		public void M24_AGalleryFolderThatCannotBeDeletedKeepsItsSection()
		{
			WithLibrary(form =>
			{
				// A picture inside that cannot be removed, as one in use on Windows.
				string locked = G2 + "/locked.png";
				File.WriteAllText(locked, "");
				// An immutable file makes the folder's deletion fail. Chattr needs the chattr tool
				// and the right to set the flag.
				Chattr("+i", locked);
				try
				{
					RightClickTile(form, 1);
					Click(form, "folderDeleteMenuItem", DialogResult.Yes);
					Assert.Equal(ResourceLookup.GetString(24523), Ui.Status(form));
					// After the failed delete, galleryFolderEntries still lists both G1 and G2.
					Assert.Equal(new[] { G1, G2 }, Ui.Get<List<MainForm2.ImageEntry>>(form, "galleryFolderEntries").Select(s => s.Name));
				}
				finally
				{
					// The flag is cleared even when an assertion fails, so the scratch folder can
					// still be removed.
					Chattr("-i", locked);
				}
			});
		}

		[Fact]
		public void ReadOnlyGalleryFoldersAreCopiedAndDeletedAsFolders()
		{
			WithLibrary(form =>
			{
				foreach (string folder in new[] { G1, G2 })
					File.SetAttributes(folder, FileAttributes.Directory | FileAttributes.ReadOnly);
				RightClickTile(form, 0);
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = Dest;
				Click(form, "folderCopyToMenuItem");
				Assert.True(Directory.Exists(Dest + Separator + G1));

				RightClickTile(form, 1);
				Click(form, "folderDeleteMenuItem", DialogResult.Yes);
				Assert.False(Directory.Exists(G2));
				Assert.DoesNotContain(G2, Tags(form, "rightPanel"));
			});
		}

		[Fact]
		public void DeletingWithTheConfirmSettingOffAsksNothing()
		{
			WithLibrary(form =>
			{
				// With the setting off, no prompt is shown, and the answer No has no effect: G2 is
				// still deleted.
				Settings.Default.DeleteConfirmation = false;
				RightClickTile(form, 1);
				Assert.Empty(Click(form, "folderDeleteMenuItem", DialogResult.No));
				Assert.False(Directory.Exists(G2));
			});
		}

		[Fact]
		public void M25_DeletingATitleAsksAndThenTakesItOutOfTheCatalogue()
		{
			WithLibrary(form =>
			{
				Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", 0), Mouse(MouseButtons.Right));
				// The answer No leaves both titles in entries2.
				Click(form, "titleDeleteMenuItem", DialogResult.No);
				Assert.Equal(2, Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2").Count);

				Assert.Single(Click(form, "titleDeleteMenuItem", DialogResult.Yes));
				MainForm2.ImageEntry title = Assert.Single(Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2"));
				// T1's five pictures come off the front of filePaths, so T2 is re-indexed from 5-6
				// to 0-1.
				Assert.Equal((@"C:\lib\T2", 0, 1), (title.Name, title.FirstIndex, title.LastIndex));
				Assert.Equal(Pictures.Skip(5), Paths(form));
				Assert.DoesNotContain(T1, Tags(form, "leftPanel"));
			});
		}

		[Fact]
		public void MovingAGalleryFolderCarriesItsLabelGraphicAlong()
		{
			WithLibrary(form =>
			{
				// A label record whose Code is G1's path. Its Code must follow the folder to its
				// new path.
				CatalogScanner.TitleRecords.Add(new CatalogScanner.ScanRecord { Code = G1, Path = "star.png", IsAvailable = true });
				RightClickTile(form, 0);
				Ui.Get<FolderBrowserDialog>(form, "folderBrowser").SelectedPath = @"C:\lib\T2";
				Click(form, "folderMoveToMenuItem");

				string moved = @"C:\lib\T2" + Separator + G1;
				Assert.True(Directory.Exists(moved) && !Directory.Exists(G1));
				Assert.Equal(new[] { moved }, CatalogScanner.TitleRecords.Select(r => r.Code));
			});
		}

		[Fact]
		public void M26_RenamingAPictureOrAGalleryFolderRenamesItOnDiskAndInThePanels()
		{
			WithLibrary(form =>
			{
				RightClickPicture(form, 1);
				// The prompt is answered with "beach". The picture keeps its extension ".png".
				Ui.Answer(DialogResult.OK, Ui.Get<ToolStripMenuItem>(form, "renameMenuItem").PerformClick, "beach");
				Assert.True(File.Exists(G1 + @"\beach.png") && !File.Exists(G1 + @"\02.png"));
				// The renamed picture moves to its place in name order within G1's range 0-2.
				Assert.Equal(new[] { G1 + @"\01.png", G1 + @"\03.png", G1 + @"\beach.png" }, Paths(form).Take(3));
				Assert.Contains(G1 + @"\beach.png", Tags(form, "thumbnailPanel"));

				RightClickTile(form, 1);
				Ui.Answer(DialogResult.OK, Ui.Get<ToolStripMenuItem>(form, "renameMenuItem").PerformClick, "Trip");
				Assert.True(Directory.Exists(T1 + @"\Trip") && !Directory.Exists(G2));
				// The tile shows only the new leaf name.
				Assert.Equal("Trip", Tile(form, "rightPanel", 1).Text);
			});
		}

		[Fact]
		public void RenamingAGalleryFolderLeavesTheNamesOfTheFoldersInIt()
		{
			WithLibrary(form =>
			{
				// G2 holds a folder of its own, shown beside it.
				string sub = G2 + @"\Sub";
				Directory.CreateDirectory(sub);
				using (Bitmap bitmap = new Bitmap(20, 16))
					bitmap.Save(sub + @"\01.png", ImageFormat.Png);
				// Index 5 comes right after G2's pictures (3-4). That stretches T1 to 0-5 and
				// shifts T2 to 6-7.
				Paths(form).Insert(5, sub + @"\01.png");
				Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2")[0] = Entry(T1, 0, 5);
				Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2")[1] = Entry(@"C:\lib\T2", 6, 7);
				Ui.Get<List<MainForm2.ImageEntry>>(form, "galleryFolderEntries").Add(Entry(sub, 5, 5));
				// Reshows the right panel from galleryFolderEntries: G1, G2, Sub.
				Ui.Call(form, "ShowGalleryFolderPage", Ui.Get<Button>(form, "PrevRightButton"), EventArgs.Empty);

				RightClickTile(form, 1);
				Ui.Answer(DialogResult.OK, Ui.Get<ToolStripMenuItem>(form, "renameMenuItem").PerformClick, "Trip");
				// Only the renamed tile's text changes. Sub keeps its name.
				Assert.Equal(new[] { "G1", "Trip", "Sub" }, Ui.Get<FlowLayoutPanel>(form, "rightPanel").Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Text));
			});
		}

		[Fact]
		public void RenamingAPictureWithoutAnExtensionGivesTheNewNameNone()
		{
			WithLibrary(form =>
			{
				// The file and its filePaths entry are both given a name without an extension.
				File.Move(G1 + @"\03.png", G1 + @"\03");
				Paths(form)[2] = G1 + @"\03";
				// Reopens G1, so the strip picks up the changed path.
				Ui.Call(form, "OnLabelMouseDown", Tile(form, "rightPanel", 0), Mouse(MouseButtons.Left));
				// Strip picture 2 is the picture that now has no extension.
				RightClickPicture(form, 2);
				Ui.Answer(DialogResult.OK, Ui.Get<ToolStripMenuItem>(form, "renameMenuItem").PerformClick, "beach");
				Assert.True(File.Exists(G1 + @"\beach") && !File.Exists(G1 + @"\03"));
				Assert.Contains(G1 + @"\beach", Paths(form));
			});
		}

		[Fact]
		public void RenamingOrSortingTheCollectionRootOnlyShowsItsMessage()
		{
			// The collection root has a blank path.
			WithLibrary(form =>
			{
				// A blank Tag makes the collection root the target of the menu.
				Ui.Get<ContextMenuStrip>(form, "galleryFolderContextMenu").Tag = "";
				Click(form, "renameMenuItem");
				Assert.Equal(ResourceLookup.GetString(26315), Ui.Status(form));
				Click(form, "sortAscMenuItem");
				Assert.Equal("Picture Collection Root Directory.  Cannot show names.", Ui.Status(form));
				// Neither command changed the catalogue.
				Assert.Equal(Pictures, Paths(form));
			});
		}

		[Fact]
		public void M27_MovingAFolderToTheFrontStopsBeforeTheDiskWithoutItsTitleEntry()
		{
			// The title entry is looked up by GetRelativePath, which cuts at the hidden separator.
			WithLibrary(form =>
			{
				RightClickTile(form, 1);
				Click(form, "moveToFirstMenuItem");
				Assert.Equal(ResourceLookup.GetString(25536), Ui.Status(form));
				// The command stops before touching the disk: G2 is left where it was.
				Assert.True(Directory.Exists(G2));
			});
		}

		[Fact]
		public void M28_MovingAFolderToTheEndStopsBeforeTheDiskWithoutItsTitleEntry()
		{
			WithLibrary(form =>
			{
				RightClickTile(form, 0);
				Click(form, "moveToLastMenuItem");
				Assert.Equal(ResourceLookup.GetString(25536), Ui.Status(form));
				// As with moving to the front, G1 stays on disk.
				Assert.True(Directory.Exists(G1));
			});
		}

		[Fact]
		public void M29_RenumberingWithoutConfirmationShowsTheNumberedCopies()
		{
			WithLibrary(form =>
			{
				// With confirmation off, the renumber runs as soon as the item is clicked.
				Settings.Default.ShufflingConfirm = false;
				// The record's Code is G1\02.png, which must follow the picture to its new name.
				CatalogScanner.TitleRecords.Add(new CatalogScanner.ScanRecord { Code = Pictures[1], Path = "star.png" });
				RightClickTile(form, 0);
				Click(form, "renumberMenuItem");
				AssertRenumbered(form);
				// A picture's label graphic goes with it to its new name.
				Assert.Equal(Paths(form).Take(3).Single(p => p.EndsWith("02.png")), CatalogScanner.TitleRecords.Single().Code);
			});
		}

		[Fact]
		public void RenumberingAReadOnlyFolderRenumbersItsOwnPicturesOnly()
		{
			WithLibrary(form =>
			{
				Settings.Default.ShufflingConfirm = false;
				File.SetAttributes(G1, FileAttributes.Directory | FileAttributes.ReadOnly);
				RightClickTile(form, 0);
				Click(form, "renumberMenuItem");
				AssertRenumbered(form);
				// Only G1's pictures are renamed. Every path from index 3 on is unchanged.
				Assert.Equal(Pictures.Skip(3), Paths(form).Skip(3));
			});
		}

		[Fact]
		public void RenumberingTheOpenFolderWorksWithItsTileOnAnotherPage()
		{
			WithLibrary(form =>
			{
				// 99 more gallery folders in T1 make two pages of tiles; the next page leaves G1's
				// tile off the panel while G1 stays open in the strip.
				for (int n = 0; n < 99; n++)
				{
					// Folder names H00 to H98, each holding one picture at the next filePaths
					// index.
					string folder = T1 + @"\H" + n.ToString("00");
					Directory.CreateDirectory(folder);
					using (Bitmap bitmap = new Bitmap(20, 16))
						bitmap.Save(folder + @"\01.png", ImageFormat.Png);
					Ui.Get<List<MainForm2.ImageEntry>>(form, "galleryFolderEntries").Add(Entry(folder, Paths(form).Count, Paths(form).Count));
					Paths(form).Add(folder + @"\01.png");
				}
				// Shows the second page of tiles.
				Ui.Call(form, "ShowGalleryFolderPage", Ui.Get<Button>(form, "NextRightButton"), EventArgs.Empty);
				Settings.Default.ShufflingConfirm = false;
				// Right-clicks a strip picture, so the target is the open folder G1 even though
				// its tile is off the panel.
				RightClickPicture(form, 0);
				Click(form, "renumberMenuItem");

				for (int n = 0; n < 3; n++)
					Assert.StartsWith(G1 + @"\Sample" + (n + 1) + ".png", Paths(form)[n]);
				// On disk G1 holds exactly the renamed pictures and nothing else.
				Assert.Equal(Paths(form).Take(3).OrderBy(p => p, StringComparer.Ordinal), Files(G1));
			});
		}

		[Fact]
		public void RenumberingLastFirstLeavesAFolderOfFewerThanTenPicturesAsItWas()
		{
			WithLibrary(form =>
			{
				RightClickTile(form, 0);
				// With only three pictures the command leaves the disk, the catalogue and the
				// status line as they were.
				Click(form, "renumberLastFirstMenuItem");
				Assert.Equal(Pictures.Take(3), Files(G1));
				Assert.Equal(Pictures, Paths(form));
				Assert.Equal("", Ui.Status(form));
			});
		}

		[Fact]
		public void RenumberingWithConfirmationWaitsForOk()
		{
			WithLibrary(form =>
			{
				Settings.Default.ShufflingConfirm = true;
				RightClickTile(form, 0);
				// The confirmation window is still open when PerformClick returns, so the test
				// finds it among the open forms.
				Ui.Get<ToolStripMenuItem>(form, "renumberMenuItem").PerformClick();
				((Button)Application.OpenForms.OfType<ExitConfirmationForm>().Single().CancelButton).PerformClick();
				// Cancel leaves the strip showing the three original names.
				Assert.Equal(Pictures.Take(3), Tags(form, "thumbnailPanel"));

				Ui.Get<ToolStripMenuItem>(form, "renumberMenuItem").PerformClick();
				((Button)Application.OpenForms.OfType<ExitConfirmationForm>().Single().AcceptButton).PerformClick();
				Assert.Empty(Application.OpenForms.OfType<ExitConfirmationForm>());
				AssertRenumbered(form);
			});
		}

		[Fact]
		public void M30_MergeWindowShowsTheFolderPictureUntilTheTargetIsClicked()
		{
			WithLibrary(form =>
			{
				RightClickTile(form, 1);
				Click(form, "mergeIntoMenuItem");
				// The field holds the merge window, which shows the source folder's picture.
				CursorAvoidForm window = Ui.Get<CursorAvoidForm>(form, "mergeWindow");
				Assert.NotNull(window.Picture.Image);
				// A left click on the form itself leaves the merge window showing.
				Ui.Call(form, "ReshowSeparateWindow", form, Mouse(MouseButtons.Left));
				Assert.True(window.Visible);

				// TransferTo then stops at the title lookup that rests on the hidden separator.
				Ui.Call(form, "OnLabelMouseDown", Tile(form, "rightPanel", 0), Mouse(MouseButtons.Left));
				// Clicking G1 as the target closes the window and clears currentPath. No file
				// moves.
				Assert.True(window.IsDisposed);
				Assert.Equal("", Ui.Get<string>(form, "currentPath"));
				Assert.True(Pictures.All(File.Exists));
			});
		}

		[Fact]
		public void EscapeEndsTheMergeSoTheNextClickOnlyOpensTheFolder()
		{
			WithLibrary(form =>
			{
				RightClickTile(form, 1);
				Click(form, "mergeIntoMenuItem");
				// Escape clears the merge window field.
				Ui.Call(form, "OnKeyDown", new KeyEventArgs(Keys.Escape));
				Assert.Null(Ui.Get<CursorAvoidForm>(form, "mergeWindow"));

				// With no merge pending, clicking G2 only opens it, so the strip shows pictures
				// 3-4.
				Ui.Call(form, "OnLabelMouseDown", Tile(form, "rightPanel", 1), Mouse(MouseButtons.Left));
				Assert.Equal(Pictures.Skip(3).Take(2), Tags(form, "thumbnailPanel"));
			});
		}

		[Fact]
		public void M31_SortingAGalleryFolderPutsItsPicturesInNameOrder()
		{
			WithLibrary(form =>
			{
				// Reverses G1's three paths, so the sort has to restore them.
				Paths(form).Reverse(0, 3);
				RightClickTile(form, 0);
				Click(form, "sortAscMenuItem");
				Assert.Equal(Pictures, Paths(form));
				Assert.Equal(Pictures.Take(3), Tags(form, "thumbnailPanel"));
			});
		}

		/// <summary>
		/// RenumberFolderPictures renames each picture to a dated name and that again to "Sample{n}.png" plus
		/// the dated name, and shows the renamed pictures; no other file is left in the folder.
		/// </summary>
		private static void AssertRenumbered(MainForm2 form)
		{
			// The strip must show exactly G1's three pictures, renamed Sample1 to Sample3 in
			// order.
			string[] shown = Tags(form, "thumbnailPanel");
			Assert.Equal(3, shown.Length);
			for (int n = 0; n < 3; n++)
				Assert.StartsWith(G1 + @"\Sample" + (n + 1) + ".png", shown[n]);
			Assert.Equal(shown, Paths(form).Take(3));
			// Comparing in ordinal order checks that no dated intermediate name was left in the
			// folder.
			Assert.Equal(shown.OrderBy(p => p, StringComparer.Ordinal), Files(G1));
		}

		/// <summary>The files of a folder, made here as flat names that start with its path.</summary>
		private static IEnumerable<string> Files(string folder) =>
			Directory.GetFiles(".").Select(Path.GetFileName).Where(f => f.StartsWith(folder + @"\")).OrderBy(f => f, StringComparer.Ordinal);

		/// <summary>
		/// The titles menu, built as a start with a library builds it: the start-up scan here finds
		/// no drive and marks the listing aborted, which a Windows start with a library does not.
		/// </summary>
		private static ToolStripMenuItem TitlesMenu(MainForm2 form)
		{
			Ui.Set(form, "scanAborted", false);
			// Rebuilds the menu only after the aborted flag is cleared.
			Ui.Call(form, "RebuildLibraryMenu");
			// Finds the top-level menu by its text, which differs with TitlesOnlyView.
			return Ui.Get<MenuStrip>(form, "mainMenu").Items.OfType<ToolStripMenuItem>().Single(i => i.Text == ResourceLookup.GetString(Settings.Default.TitlesOnlyView ? 19334 : 19349));
		}

		/// <summary>
		/// Runs body on the main window, opened as the program opens it, with the catalogue set,
		/// the titles shown in the left panel, the gallery folders of T1 in the right panel (shown
		/// by the page button, which keeps galleryFolderEntries) and G1 opened in the strip.
		/// </summary>
		private static void WithLibrary(Action<MainForm2> body)
		{
			Ui.InScratchFolder(scratch =>
			{
				// "C:\lib\" with its trailing backslash is one more flat name. It stands as the
				// library root that Favorites names.
				foreach (string folder in new[] { @"C:\lib\", T1, G1, G2, @"C:\lib\T2", @"C:\lib\T2\G3", Dest })
					Directory.CreateDirectory(folder);
				// Real 20×16 PNG files, so the program can load thumbnails from them.
				foreach (string picture in Pictures)
					using (Bitmap bitmap = new Bitmap(20, 16))
						bitmap.Save(picture, ImageFormat.Png);
				Ui.Run(() =>
				{
					Ui.Reset();
					// The single library folder C:\lib\, followed after the bar by the label L.
					Settings.Default.Favorites = @"C:\lib\|L";
					MainForm2 form = Ui.StartMain();
					// The drive entry is read, changed and stored back. This also works if
					// DriveEntry is a value type.
					CatalogScanner.DriveEntry root = CatalogScanner.LibraryFolders[0];
					root.IsAvailable = true;
					CatalogScanner.LibraryFolders[0] = root;
					Paths(form).AddRange(Pictures);
					Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2").AddRange(new[] { Entry(T1, 0, 4), Entry(@"C:\lib\T2", 5, 6) });
					// Fills the left panel from entries2: T1, then T2.
					Ui.Call(form, "ShowTitlePage", "", "");
					Ui.Get<List<MainForm2.ImageEntry>>(form, "galleryFolderEntries").AddRange(new[] { Entry(G1, 0, 2), Entry(G2, 3, 4) });
					// The page button fills the right panel from the first page of
					// galleryFolderEntries.
					Ui.Call(form, "ShowGalleryFolderPage", Ui.Get<Button>(form, "PrevRightButton"), EventArgs.Empty);
					// A left click on tile 0 opens G1 in the strip.
					Ui.Call(form, "OnLabelMouseDown", Tile(form, "rightPanel", 0), Mouse(MouseButtons.Left));
					// Checks the starting state every test relies on.
					Assert.Equal(Pictures.Take(3), Tags(form, "thumbnailPanel"));
					body(form);
				});
			});
		}

		/// <summary>
		/// Runs chattr with the flag on the path, waits for it to finish, and fails the test on any
		/// non-zero exit code.
		/// </summary>
		private static void Chattr(string flag, string path)
		{
			using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chattr", flag + " \"" + path + "\"") { UseShellExecute = false }))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}

		/// <summary>
		/// Returns what Ui.Answer returns. The tests use its count as the number of prompts shown.
		/// Prompts are answered OK unless told otherwise.
		/// </summary>
		private static string[] Click(MainForm2 form, string item, DialogResult answer = DialogResult.OK) =>
			Ui.Answer(answer, () => Ui.Get<ToolStripMenuItem>(form, item).PerformClick());

		/// <summary>
		/// Right-clicks tile index of the right panel, making that gallery folder the menu's
		/// target.
		/// </summary>
		private static void RightClickTile(MainForm2 form, int index) =>
			Ui.Call(form, "OnLabelMouseDown", Tile(form, "rightPanel", index), Mouse(MouseButtons.Right));

		/// <summary>
		/// Right-clicks strip picture index, making that picture the menu's target.
		/// </summary>
		private static void RightClickPicture(MainForm2 form, int index) =>
			Ui.Call(form, "HandleThumbnailClick", Tile(form, "thumbnailPanel", index), Mouse(MouseButtons.Right));

		/// <summary>
		/// Indexes every control on the panel, including hidden ones. Tags, by contrast, skips
		/// hidden controls.
		/// </summary>
		private static Control Tile(MainForm2 form, string panel, int index) => Ui.Get<FlowLayoutPanel>(form, panel).Controls[index];

		/// <summary>
		/// Only visible controls with a tag count, so tiles hidden after a command drop out.
		/// </summary>
		private static string[] Tags(MainForm2 form, string panel) =>
			Ui.Get<FlowLayoutPanel>(form, panel).Controls.Cast<Control>().Where(c => c.Visible && c.Tag != null).Select(c => c.Tag.ToString()).ToArray();

		/// <summary>
		/// Returns the form's own list, so edits made by tests change the form's catalogue
		/// directly.
		/// </summary>
		private static List<string> Paths(MainForm2 form) => Ui.Get<List<string>>(form, "filePaths");

		/// <summary>
		/// One click at point (5, 5) with the given button.
		/// </summary>
		private static MouseEventArgs Mouse(MouseButtons button) => new MouseEventArgs(button, 1, 5, 5, 0);

		/// <summary>
		/// FirstIndex and LastIndex are inclusive indices into filePaths. For example, G1 spans
		/// 0-2.
		/// </summary>
		private static MainForm2.ImageEntry Entry(string name, int first, int last) =>
			new MainForm2.ImageEntry { Name = name, FirstIndex = first, LastIndex = last };
	}
}
