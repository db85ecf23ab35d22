using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	/// <summary>
	/// Collections ("galleries") and label graphics. The library is given as Windows would list it:
	/// on Linux a path with backslashes is a plain file name, so pictures, folders and the graphics
	/// folder are made under such names in a scratch current directory. The hidden strings read as
	/// "#id": a graphic is "star#2804#1810" (stem, extension mark, picture extension), and the
	/// titles file looks for it under GraphicsLocation + "#1586" (the path separator).
	/// </summary>
	public class CollectionTests
	{
		private const string T1 = "C:\\lib\\T1", T2 = "C:\\lib\\T2", G1 = "C:\\lib\\T1\\G1";
		private static readonly string[] Pictures = { G1 + "\\a.png", G1 + "\\b.png", T2 + "\\G2\\c.png" };
		private static readonly string DataFile = Application.StartupPath + "#21750", TitlesFile = Application.StartupPath + "#21899";

		/// <summary>Runs the body in a scratch library and removes the program's data files after.</summary>
		private static void InLibrary(Action body)
		{
			File.Delete(DataFile);
			File.Delete(TitlesFile);
			try
			{
				Ui.InScratchFolder(dir =>
				{
					foreach (string picture in Pictures)
						using (Bitmap bitmap = new Bitmap(40, 30)) bitmap.Save(picture);
					Directory.CreateDirectory(T1);
					Directory.CreateDirectory(G1);
					Directory.CreateDirectory("C:\\gfx\\");
					Directory.CreateDirectory("C:\\gfx\\#1586");
					using (Bitmap bitmap = new Bitmap(12, 12))
					{
						bitmap.Save("C:\\gfx\\/star#2804#1810");
						bitmap.Save("C:\\gfx\\#1586/star#2804#1810");
					}
					Ui.Run(body);
				});
			}
			finally
			{
				File.Delete(DataFile);
				File.Delete(TitlesFile);
			}
		}

		/// <summary>
		/// Starts the main window in titles-only view with the listing and the drive a Windows start
		/// would have found, then shows the titles T1 and T2 from the titles menu's "all" entry.
		/// </summary>
		private static MainForm2 Start(string galleries, bool reset = true)
		{
			if (reset)
			{
				Ui.Reset();
				Settings.Default.Locations = galleries;
				Settings.Default.GraphicsLocation = "C:\\gfx\\";
				Settings.Default.TitlesOnlyView = true;
				CatalogScanner.DriveEntries.Add(new CatalogScanner.DriveEntry { Code = "C:\\", Name = "LIB", IsAvailable = true });
			}
			CatalogScanner.IsTitlesLoaded = false;
			MainForm2 form = new MainForm2();
			Ui.Get<List<string>>(form, "filePaths").AddRange(Pictures);
			form.Show();
			Ui.Pump(() => CatalogScanner.IsTitlesLoaded);
			IList titles = Ui.Get<IList>(form, "entries2");
			titles.Clear();
			titles.Add(Entry(T1, 0, 1));
			titles.Add(Entry(T2, 2, 2));
			Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19334), ResourceLookup.GetString(19295)).PerformClick();
			return form;
		}

		/// <summary>Closes the main window, which saves the records, and starts it again.</summary>
		private static MainForm2 Restart(MainForm2 form)
		{
			// As after a start from the saved index: there is no new listing to write at exit.
			Ui.Set(form, "indexOutdated", false);
			form.Close();
			CatalogScanner.ScanRecords.Clear();
			CatalogScanner.TitleRecords.Clear();
			return Start(null, false);
		}

		private static object Entry(string name, int first, int last)
		{
			Type type = typeof(MainForm2).GetNestedType("ImageEntry", BindingFlags.NonPublic);
			object entry = Activator.CreateInstance(type);
			type.GetField("Name").SetValue(entry, name);
			type.GetField("FirstIndex").SetValue(entry, first);
			type.GetField("LastIndex").SetValue(entry, last);
			return entry;
		}

		/// <summary>The menu item reached by following the texts from the given items.</summary>
		private static ToolStripItem Item(ToolStripItemCollection items, params string[] texts)
		{
			ToolStripItem item = null;
			foreach (string text in texts)
			{
				item = items.Cast<ToolStripItem>().First(i => i.Text == text);
				items = (item as ToolStripMenuItem)?.DropDownItems;
			}
			return item;
		}

		private static Control Tile(MainForm2 form, string panel, string path) =>
			Ui.Get<FlowLayoutPanel>(form, panel).Controls.Cast<Control>().First(c => Equals(c.Tag, path));

		private static int Marks(Control tile, int key) => tile.Controls.Cast<Control>().Count(c => c.Name == "#" + key);

		/// <summary>
		/// Right-clicks a title tile and clicks the named item of its context menu, or the entry of
		/// that item's submenu with the given text.
		/// </summary>
		private static void OnTitle(MainForm2 form, string title, string item, string entry = null)
		{
			Ui.Call(form, "OnTitleTileMouseClick", Tile(form, "leftPanel", title), new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			Click(form, item, entry);
			Ui.Get<ContextMenuStrip>(form, "titleContextMenu").Close();
		}

		private static void Click(MainForm2 form, string item, string entry)
		{
			ToolStripMenuItem menu = Ui.Get<ToolStripMenuItem>(form, item);
			(entry == null ? menu : Item(menu.DropDownItems, entry)).PerformClick();
		}

		/// <summary>Shows gallery folder G1 in the right panel, as browsing title T1 would.</summary>
		private static Control ShowGalleryFolder(MainForm2 form)
		{
			Ui.Get<IList>(form, "galleryFolderEntries").Add(Entry(G1, 0, 1));
			Ui.Call(form, "BuildGalleryFolderTiles");
			Control tile = Ui.Get<FlowLayoutPanel>(form, "rightPanel").Controls[0];
			tile.Tag = G1;
			tile.Text = "G1";
			tile.Show();
			return tile;
		}

		private static void OnGalleryFolder(MainForm2 form, Control tile, string item, string entry)
		{
			Ui.Call(form, "OnLabelMouseDown", tile, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			Click(form, item, entry);
			Ui.Get<ContextMenuStrip>(form, "galleryFolderContextMenu").Close();
		}

		private static string Records(List<CatalogScanner.ScanRecord> records) =>
			string.Join(";", records.Select(r => r.Code + "|" + r.Name + "|" + r.Path + "|" + r.IsPrimary + "|" + r.IsAvailable));

		[Fact]
		public void M16_NewGalleryIsNamedInTheDialogAndEmptyCancelOrKnownNamesMakeNone()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|");
				ToolStripMenuItem newItem = Ui.Get<ToolStripMenuItem>(form, "titleNewGalleryMenuItem");
				Ui.Answer(DialogResult.OK, newItem.PerformClick, "Pets|Cats");

				// '|' separates the saved names, so it becomes '_'.
				Assert.Equal("Trips|Pets_Cats#1807", Settings.Default.Locations);
				Assert.NotNull(Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19249), "Pets_Cats"));
				Assert.NotNull(Item(Ui.Get<ToolStripMenuItem>(form, "titleAddToGalleryMenu").DropDownItems, "Pets_Cats"));
				Assert.NotNull(Item(Ui.Get<ToolStripMenuItem>(form, "folderAddToGalleryMenu").DropDownItems, "Pets_Cats"));

				Ui.Answer(DialogResult.OK, newItem.PerformClick, "");
				Ui.Answer(DialogResult.Cancel, newItem.PerformClick, "Birds");
				Ui.Answer(DialogResult.OK, newItem.PerformClick, "Trips");
				Assert.Equal("Trips|Pets_Cats#1807", Settings.Default.Locations);
				Assert.Equal(5, Ui.Get<ToolStripMenuItem>(form, "titleAddToGalleryMenu").DropDownItems.Count);
			});
		}

		[Fact]
		public void M17_TitleAndGalleryFolderJoinAGalleryAndTheirTilesShowTheMark()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|");
				OnTitle(form, T1, "titleAddToGalleryMenu", "Trips");
				Control folder = ShowGalleryFolder(form);
				OnGalleryFolder(form, folder, "folderAddToGalleryMenu", "Trips");

				Assert.Equal(T1 + "|LIB|Trips|True|True;" + G1 + "|LIB|Trips|False|True", Records(CatalogScanner.ScanRecords));
				// The mark is sized to its icon before it is added to the tile.
				Label mark = (Label)Tile(form, "leftPanel", T1).Controls["#7476"];
				Assert.Equal(mark.Image.Size, mark.Size);
				Assert.Equal(1, Marks(folder, 7476));
				Assert.Equal(T1, Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19249), "Trips", "T1").Tag);
			});
		}

		[Fact]
		public void M18_RemovingATitleFromItsGalleryDropsRecordMenuEntryAndMark()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|");
				OnTitle(form, T1, "titleAddToGalleryMenu", "Trips");
				OnTitle(form, T1, "titleRemoveFromGalleryMenuItem");

				// The menu opening ticked "remove", since the tile carried the mark.
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "titleRemoveFromGalleryMenuItem").Checked);
				Assert.Empty(CatalogScanner.ScanRecords);
				Assert.Equal(0, Marks(Tile(form, "leftPanel", T1), 7476));
				Assert.Empty(((ToolStripMenuItem)Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19249), "Trips")).DropDownItems);
			});
		}

		[Fact]
		public void M19_GalleryMenuOpensATitleAndShowsAGalleryFoldersPictures()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|");
				OnTitle(form, T1, "titleAddToGalleryMenu", "Trips");
				OnGalleryFolder(form, ShowGalleryFolder(form), "folderAddToGalleryMenu", "Trips");
				ToolStripMenuItem trips = (ToolStripMenuItem)Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19249), "Trips");

				trips.DropDownItems.Cast<ToolStripItem>().First(i => Equals(i.Tag, G1)).PerformClick();
				Assert.Equal(new[] { Pictures[0], Pictures[1] }, Ui.Get<FlowLayoutPanel>(form, "thumbnailPanel").Controls.Cast<Control>()
					.Where(c => c.Tag != null).Select(c => c.Tag));

				trips.DropDownItems.Cast<ToolStripItem>().First(i => Equals(i.Tag, T1)).PerformClick();
				Assert.Equal(1, Marks(Tile(form, "leftPanel", T1), 7460));
			});
		}

		[Fact]
		public void M20_OrganiseWindowEditsGalleriesSavesThemOnCloseAndClearsTheMarks()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|Pets|");
				OnTitle(form, T1, "titleAddToGalleryMenu", "Trips");
				OnTitle(form, T2, "titleAddToGalleryMenu", "Trips");
				OnTitle(form, T2, "titleAddToGalleryMenu", "Pets");
				Ui.Get<ToolStripMenuItem>(form, "organiseGalleriesMenuItem").PerformClick();
				BrowseForm browse = Application.OpenForms.OfType<BrowseForm>().Single();
				ListView groups = Ui.Get<ListView>(browse, "groupList"), items = Ui.Get<ListView>(browse, "itemList");
				Func<ListView, string> texts = list => string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Equal("Trips,Pets", texts(groups));
				Assert.Equal("T1,T2", texts(items));

				Ui.Answer(DialogResult.OK, Ui.Get<Button>(browse, "addGroupButton").PerformClick, "Birds");
				// A name that differs only in case names the same gallery and is not added again.
				Ui.Answer(DialogResult.OK, Ui.Get<Button>(browse, "addGroupButton").PerformClick, "trips");
				Assert.Equal("Trips,Pets,Birds", texts(groups));
				groups.Items[2].Selected = true;
				Ui.Get<Button>(browse, "groupUpButton").PerformClick();
				Assert.Equal("Trips,Birds,Pets", texts(groups));
				groups.Items[0].Selected = true;
				items.Items[1].Selected = true;
				Ui.Get<Button>(browse, "itemUpButton").PerformClick();
				Assert.Equal("T2,T1", texts(items));
				Assert.Equal(T2, CatalogScanner.ScanRecords[0].Code);
				Ui.Get<Button>(browse, "removeItemButton").PerformClick();
				groups.Items[2].Selected = true;
				Ui.Get<Button>(browse, "removeGroupButton").PerformClick();
				Ui.Get<Button>(browse, "closeButton").PerformClick();

				Assert.Empty(Application.OpenForms.OfType<BrowseForm>());
				// The galleries menu rebuilt on close splits the list on '|', not on string 1807
				// ("#1807" here), so it adds "Trips" of T1's record once more.
				Assert.StartsWith("Trips#1807Birds#1807", Settings.Default.Locations);
				Assert.Equal(T1 + "|Trips", string.Join(";", CatalogScanner.ScanRecords.Select(r => r.Code + "|" + r.Path)));
				// T2 was in two galleries and carried two marks; now in none, it keeps neither.
				Assert.Equal(0, Marks(Tile(form, "leftPanel", T2), 7476));
				Assert.Equal(1, Marks(Tile(form, "leftPanel", T1), 7476));
			});
		}

		[Fact]
		public void M21_LabelGraphicOnATitleShowsAsBadgeIsKeptAfterRestartAndClears()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("");
				ToolStripItem star = Ui.Get<ToolStripMenuItem>(form, "titleLabelMenu").DropDownItems[2];
				OnTitle(form, T1, "titleLabelMenu", star.Text);

				Assert.Equal(T1 + "|LIB|/star#2804#1810|False|True", Records(CatalogScanner.TitleRecords));
				Control badge = Tile(form, "leftPanel", T1).Controls["#7469"];
				Assert.Equal(new Size(12, 12), ((Label)badge).Image.Size);
				// A click on the badge opens its title as a click on the tile does; listing the
				// title's gallery folders then stops at hidden string 19592 here (#22838).
				Ui.Call(form, "ShowGalleryFolderPage", badge, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
				Assert.Equal("#22838", Ui.Status(form));

				form = Restart(form);
				Assert.Equal(T1 + "|LIB|/star#2804#1810|False|True", Records(CatalogScanner.TitleRecords));
				Assert.Equal(1, Marks(Tile(form, "leftPanel", T1), 7469));

				OnTitle(form, T1, "titleLabelMenu", ResourceLookup.GetString(25867));
				Assert.Empty(CatalogScanner.TitleRecords);
			});
		}

		[Fact]
		public void LabelGraphicsGoOnGalleryFoldersAndPicturesToo()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("");
				Control folder = ShowGalleryFolder(form);
				ToolStripItem star = Ui.Get<ToolStripMenuItem>(form, "folderLabelMenu").DropDownItems[2];
				OnGalleryFolder(form, folder, "folderLabelMenu", star.Text);
				Ui.Call(form, "HandleNavigate", folder, "");
				Control picture = Tile(form, "thumbnailPanel", Pictures[1]);
				Ui.Call(form, "HandleThumbnailClick", picture, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
				star.PerformClick();

				Assert.Equal(new[] { G1, Pictures[1] }, CatalogScanner.TitleRecords.Select(r => r.Code));
				Assert.Equal(1, Marks(folder, 7469));
				Assert.Equal(new Size(12, 12), picture.Controls["#7469"].Size);
			});
		}

		[Fact]
		public void ReadOnlyGalleryFolderGetsTheFolderMenuAndItsLabelGraphic()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("");
				Control folder = ShowGalleryFolder(form);
				Ui.Call(form, "HandleNavigate", folder, "");
				File.SetAttributes(G1, FileAttributes.Directory | FileAttributes.ReadOnly);
				ToolStripItem star = Ui.Get<ToolStripMenuItem>(form, "folderLabelMenu").DropDownItems[2];
				OnGalleryFolder(form, folder, "folderLabelMenu", star.Text);

				// The menu opening set it up for a folder, not for a picture.
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "showPicturesMenuItem").Checked);
				Assert.False(Ui.Get<ToolStripMenuItem>(form, "openFolderMenuItem").Checked);
				Assert.Equal(1, Marks(folder, 7469));
				Assert.Equal(0, Marks(Tile(form, "thumbnailPanel", Pictures[0]), 7469));
			});
		}

		[Fact]
		public void GalleriesAreSavedAtExitAndReadBackAtStart()
		{
			InLibrary(() =>
			{
				MainForm2 form = Start("Trips|");
				OnTitle(form, T1, "titleAddToGalleryMenu", "Trips");
				OnGalleryFolder(form, ShowGalleryFolder(form), "folderAddToGalleryMenu", "Trips");
				string saved = Records(CatalogScanner.ScanRecords);
				form = Restart(form);
				Assert.Equal(saved, Records(CatalogScanner.ScanRecords));
				Assert.Equal(1, Marks(Tile(form, "leftPanel", T1), 7476));
				Assert.Equal(2, ((ToolStripMenuItem)Item(Ui.Get<MenuStrip>(form, "mainMenu").Items, ResourceLookup.GetString(19249), "Trips")).DropDownItems.Count);
			});
		}
	}
}
