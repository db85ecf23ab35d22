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
				ToolStripMenuItem menuItem = Ui.Get<ToolStripMenuItem>(main, "backupMenuItem");
				menuItem.PerformClick();
				PictureBrowserForm editor = Application.OpenForms.OfType<PictureBrowserForm>().Single();
				AddFolder(editor, "C:\\one");
				AddFolder(editor, "C:\\two");
				ListView list = Ui.Get<ListView>(editor, "leftListView");
				list.Items[0].Checked = true;
				Ui.Get<Button>(editor, "removeButton").PerformClick();
				Ui.Get<Button>(editor, "closeButton").PerformClick();

				Assert.StartsWith("C:\\two", Settings.Default.Favorites);
				Assert.DoesNotContain("C:\\one", Settings.Default.Favorites);
				menuItem.PerformClick();
				editor = Application.OpenForms.OfType<PictureBrowserForm>().Single();
				Assert.Equal(new[] { "C:\\two" }, Texts(Ui.Get<ListView>(editor, "leftListView")));
			});
		}

		[Fact]
		public void M35_ExcludedFoldersAreAddedRemovedSavedAndShownOnReopen()
		{
			InScratch(dir =>
			{
				MainForm2 main = Ui.StartMain();
				ToolStripMenuItem menuItem = Ui.Get<ToolStripMenuItem>(main, "restoreMenuItem");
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
		/// is moved by LoadFavorites/LoadTags to the drive's root, "/" + rest, as a saved folder is
		/// moved to its drive's new letter on Windows; so the start scans a real folder.
		/// </summary>
		[Fact]
		public void M02_StartReadsDrivesAndFoldersAndScansTheLibraryWithoutAnIndex()
		{
			InScratch(dir =>
			{
				string end = ResourceLookup.GetString(21805);
				string picture = dir + "/lib/T1/G1/a" + ResourceLookup.GetString(20602);
				Directory.CreateDirectory(dir + "/lib/T1/G1");
				Directory.CreateDirectory(dir + "/other");
				File.WriteAllText(picture, "");
				File.WriteAllText(dir + "/lib/T1/G1/notes.txt", "");
				Settings.Default.Favorites = "C:\\" + dir.Substring(1) + "/lib/|/" + end;
				Settings.Default.Exceptions = "C:\\" + dir.Substring(1) + "/other|/" + end;

				MainForm2 main = Ui.StartMain();

				Assert.Contains(CatalogScanner.DriveEntries, d => d.Code == "/" && d.IsDrive);
				Assert.Equal(dir + "/lib/", CatalogScanner.FavoriteEntries.Single().Code);
				Assert.True(CatalogScanner.TagEntries.Single().IsDrive);
				Assert.Equal(new[] { picture }, Ui.Get<List<string>>(main, "filePaths"));
				Assert.True(Ui.Get<bool>(main, "isLoaded2"));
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
				CatalogScanner.FavoriteEntries.Add(new CatalogScanner.DriveEntry { Code = "C:\\lib\\", Name = "L", IsDrive = true });
				string t1 = "C:\\lib\\A\\#1586T1\\", t2 = "C:\\lib\\A\\#1586T2\\";
				Ui.Get<List<string>>(main, "filePaths").AddRange(new[] { t1 + "#1586G1\\a.png", t1 + "#1586G2\\b.png", t2 + "#1586G1\\c.png" });

				Ui.Call(main, "RebuildLists");

				Func<string, IEnumerable<(string, int, int)>> list = name =>
					Ui.Get<List<MainForm2.ImageEntry>>(main, name).Select(e => (e.Name, e.PageNumber, e.Offset));
				Assert.Equal(new[] { ("C:\\lib\\A", 0, 2) }, list("entries"));
				Assert.Equal(new[] { (t1, 0, 1), (t2, 2, 2) }, list("entries2"));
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
				Ui.Call(main, "RebuildMenu");
				ToolStripMenuItem root = (ToolStripMenuItem)TitlesMenu(main, 19349).DropDownItems[0];
				Assert.Equal(new[] { "T1", "T2" }, root.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));

				root.PerformClick();
				Assert.Equal(new[] { "C:\\lib\\A\\T1", "C:\\lib\\A\\T2" }, Tiles(main));
				Assert.True(root.Checked);

				TitlesMenu(main, 19349).DropDownItems.Cast<ToolStripItem>().Last().PerformClick();
				Assert.Empty(Tiles(main));
				Assert.False(root.Checked);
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
				Ui.Call(main, "RebuildMenu");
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
				Assert.False(Ui.Get<bool>(main, "isLoaded2"));
				ToolStripMenuItem tools = Ui.Get<ToolStripMenuItem>(main, "macroMenuItem");
				ToolStripMenuItem tick = Ui.Get<ToolStripMenuItem>(main, "checkMenuItem");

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
			CatalogScanner.FavoriteEntries.Add(new CatalogScanner.DriveEntry { Code = "C:\\lib\\", Name = "L", IsDrive = true });
			Ui.Get<List<string>>(main, "filePaths").AddRange(pictures);
			List<MainForm2.ImageEntry> entries = Ui.Get<List<MainForm2.ImageEntry>>(main, "entries");
			List<MainForm2.ImageEntry> entries2 = Ui.Get<List<MainForm2.ImageEntry>>(main, "entries2");
			if (titlesOnly)
			{
				entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A", PageNumber = 0, Offset = 2 });
				return;
			}
			entries.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A", PageNumber = 0, Offset = 2 });
			entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A\\T1", PageNumber = 0, Offset = 1 });
			entries2.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\A\\T2", PageNumber = 2, Offset = 2 });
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
