/*
 * Checks the main window's About and registration dialogs, its help and export items, and what
 * closing the window saves and reads back. Each test starts a fresh main window inside Ui.Run
 * after Ui.Reset and drives it by menu item names. It finds the dialogs that open among
 * Application.OpenForms and uses Ui.Answer to reply to the message boxes and report them. Tests
 * that write files under the startup or temp folders delete them in finally blocks, so a failed
 * assertion still leaves nothing for the next test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

namespace App.Tests
{
	public class ExitAndAboutTests
	{
		/// <summary>
		/// Returns the first open form of type T, or null when none is open; a null result is how
		/// tests show that a dialog closed.
		/// </summary>
		private static T Find<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T found)
					return found;
			return null;
		}

		private static void Click(MainForm2 form, string item) => Ui.Get<ToolStripMenuItem>(form, item).PerformClick();

		[Fact]
		public void M36_AboutShowsScanProgressKeepsOpenOnItsLinksAndCloses()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				MainForm2 form = Ui.StartMain();
				Click(form, "showAboutMenuItem");
				AboutForm about = Find<AboutForm>();

				// With no scan run, the progress shown between the two resource texts is 0.
				Assert.Equal("#8518" + "0" + "#8581", Ui.Get<Label>(about, "versionLabel").Text);
				// No browser here: each link's failure is swallowed and the box stays.
				foreach (string link in new[] { "urlLink", "cdnIconLink", "urlIconExpLink", "urlIconEditorLink" })
					Ui.Call(about, link + "_LinkClicked", Ui.Get<LinkLabel>(about, link), null);
				Assert.True(about.Visible);
				// Cancel closes the box, so no AboutForm is left open.
				Ui.Get<Button>(about, "cmdCancel").PerformClick();
				Assert.Null(Find<AboutForm>());
			});
		}

		[Fact]
		public void M37_WrongKeysClearTheFieldTheFourthClosesAndTheProgramStaysUnregistered()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				// The attempt count is set on the type, not on a window, so it is zeroed before
				// the dialog is made; a count left by another test would close the dialog early.
				Ui.Set(typeof(PasswordChangeForm), "numAttempts", 0);
				MainForm2 form = Ui.StartMain();
				Click(form, "saveMenuItem2");
				PasswordChangeForm dialog = Find<PasswordChangeForm>();
				Ui.Get<TextBox>(dialog, "txtFromPath").Text = "Tester";
				TextBox key = Ui.Get<TextBox>(dialog, "txtMoveToPath");
				// Wrong keys 1 to 3 each show one box and clear the key field, leaving the dialog
				// open.
				for (int i = 1; i <= 3; i++)
				{
					key.Text = "not a key " + i;
					Assert.Equal(new[] { "BROWSER MESSAGE" }, Ui.Answer(DialogResult.OK, Ui.Get<Button>(dialog, "btnOK").PerformClick));
					Assert.Equal("", key.Text);
				}
				// The fourth wrong key shows a different box and closes the dialog.
				key.Text = "not a key 4";
				Assert.Equal(new[] { "ERROR!!!" }, Ui.Answer(DialogResult.OK, Ui.Get<Button>(dialog, "btnOK").PerformClick));
				Assert.Null(Find<PasswordChangeForm>());

				// The count outlives the window: a new one closes on its first wrong key, with no
				// name too.
				Click(form, "saveMenuItem2");
				dialog = Find<PasswordChangeForm>();
				Ui.Get<TextBox>(dialog, "txtMoveToPath").Text = "not a key 5";
				Assert.Equal(new[] { "ERROR!!!" }, Ui.Answer(DialogResult.OK, Ui.Get<Button>(dialog, "btnOK").PerformClick));
				Assert.Null(Find<PasswordChangeForm>());

				// Nothing was registered: scanning stays enabled, name and key stay empty, and the
				// register item stays available.
				Assert.True(CatalogScanner.EnableScanning);
				Assert.Equal("", Settings.Default.RegisteredName);
				Assert.Equal("", Settings.Default.RegistrationKey);
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "saveMenuItem2").Available);
				Timer reminder = Ui.Get<Timer>(form, "autoSaveTimer");
				Assert.True(reminder.Enabled);
				// The reminder tick shows one box and leaves its timer running.
				Assert.Equal(new[] { "#26155" }, Ui.Answer(DialogResult.OK, () => Ui.Call(form, "OnReminderTick", reminder, EventArgs.Empty)));
				Assert.True(reminder.Enabled);
			});
		}

		[Fact]
		public void AboutAndRegister_ASecondClickKeepsTheOneOpenWindow()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				MainForm2 form = Ui.StartMain();
				Click(form, "showAboutMenuItem");
				Click(form, "saveMenuItem2");
				AboutForm about = Find<AboutForm>();
				PasswordChangeForm register = Find<PasswordChangeForm>();
				Click(form, "showAboutMenuItem");
				Click(form, "saveMenuItem2");
				// Three open forms: the main window plus one About and one registration window,
				// the same instances as before the second clicks.
				Assert.Equal(3, Application.OpenForms.Count);
				Assert.Same(about, Find<AboutForm>());
				Assert.Same(register, Find<PasswordChangeForm>());
			});
		}

		[Fact]
		public void M38_HelpItemsRunToTheShellAndMeetItsFailureAsWritten()
		{
			Ui.Run(() =>
			{
				Ui.Reset();
				MainForm2 form = Ui.StartMain();
				// Help file: the failure shows the "could not be found" box (no caption).
				Assert.Equal(new[] { "" }, Ui.Answer(DialogResult.OK, () => Click(form, "helpFileMenuItem")));
				// The two web links swallow the failure.
				Assert.Empty(Ui.Answer(DialogResult.OK, () => Click(form, "discussionGroupMenuItem")));
				Assert.Empty(Ui.Answer(DialogResult.OK, () => Click(form, "webPageMenuItem")));
			});
		}

		[Fact]
		public void M32_ExportWritesTheNamedTitlesOnePerLine()
		{
			// The export target is the startup path joined with a resource text.
			string file = Application.StartupPath + "#22332";
			try
			{
				Ui.Run(() =>
				{
					Ui.Reset();
					MainForm2 form = Ui.StartMain();
					List<MainForm2.ImageEntry> titles = Ui.Get<List<MainForm2.ImageEntry>>(form, "entries2");
					titles.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\T1" });
					// The entry with an empty Name is left out of the file.
					titles.Add(new MainForm2.ImageEntry { Name = "" });
					titles.Add(new MainForm2.ImageEntry { Name = "C:\\lib\\T2" });
					Assert.Equal(new[] { "#22572" }, Ui.Answer(DialogResult.OK, () => Click(form, "ExportMenuItem")));
					// Each kept name is followed by the same separator text, so two titles give
					// T1, separator, T2, separator.
					Assert.Equal("C:\\lib\\T1#21805C:\\lib\\T2#21805", File.ReadAllText(file));
				});
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void Export_AFileThatCannotBeWrittenShowsTheErrorAndNoDoneMessage()
		{
			string file = Application.StartupPath + "#22332";
			// A directory at the export path makes the file write fail.
			Directory.CreateDirectory(file);
			try
			{
				Ui.Run(() =>
				{
					Ui.Reset();
					MainForm2 form = Ui.StartMain();
					// No box appears on failure; only the status changes.
					Assert.Empty(Ui.Answer(DialogResult.OK, () => Click(form, "ExportMenuItem")));
					Assert.Equal("#22355", Ui.Status(form));
				});
			}
			finally { Directory.Delete(file); }
		}

		[Fact]
		public void M40_ClosingClosesTheOtherWindowsSavesBoundsAndIndexAndTheNextStartReadsThem()
		{
			// A unique temp folder keeps parallel or repeated runs apart.
			string dir = Path.Combine(Path.GetTempPath(), "exit" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				Ui.Run(() =>
				{
					Ui.Reset();
					// No trailing separator, so the index is written beside the folder at dir +
					// suffix, not inside it, and is deleted separately in finally.
					Settings.Default.DatabasePath = dir;
					MainForm2 form = Ui.StartMain();
					Click(form, "showAboutMenuItem");
					Click(form, "saveMenuItem2");
					// The state a Windows start and some work would leave: files changed.
					Ui.Get<List<string>>(form, "filePaths").Add("C:\\lib\\T1\\G1\\a.png");
					// Marks the paths as changed, so closing writes the index.
					Ui.Set(form, "indexOutdated", true);
					form.Bounds = new Rectangle(50, 60, 800, 600);
					form.Close();

					Assert.Null(Find<AboutForm>());
					Assert.Null(Find<PasswordChangeForm>());
					// The index holds each path followed by a separator text.
					Assert.Equal("C:\\lib\\T1\\G1\\a.png#1807", File.ReadAllText(dir + "#2303"));
					Settings.Default.Reload();
					// Clears the scanner's static drive and title state so the second StartMain
					// begins as a first start would and reads the saved bounds.
					CatalogScanner.DriveEntries.Clear();
					CatalogScanner.Drives = null;
					CatalogScanner.IsTitlesLoaded = false;
					MainForm2 next = Ui.StartMain();
					Assert.Equal(new Rectangle(50, 60, 800, 600), next.Bounds);
				});
			}
			finally
			{
				Directory.Delete(dir);
				File.Delete(dir + "#2303");
				File.Delete(Application.StartupPath + "#21750");
				File.Delete(Application.StartupPath + "#21899");
			}
		}

		[Fact]
		public void Exit_OffScreenOrMaximisedKeepsNoPlaceOrSizeAndUnloadedOrUnchangedDataIsNotRewritten()
		{
			string collections = Application.StartupPath + "#21750";
			string dir = Path.Combine(Path.GetTempPath(), "exit" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Known contents in both files show whether closing rewrote them.
			File.WriteAllText(collections, "kept");
			File.WriteAllText(dir + "#2303", "kept");
			try
			{
				Ui.Run(() =>
				{
					Ui.Reset();
					Settings.Default.DatabasePath = dir;
					MainForm2 form = Ui.StartMain();
					Rectangle area = Screen.PrimaryScreen.WorkingArea;
					// A window starting at the working area's far corner is off screen: left and
					// top are saved as -1 while width and height are kept.
					form.Bounds = new Rectangle(area.Width, area.Height, 700, 500);
					form.Close();
					Assert.Equal(new[] { -1, -1, 700, 500 }, new[] { Settings.Default.Form1Left, Settings.Default.Form1Top, Settings.Default.Form1Width, Settings.Default.Form1Height });
					// Nothing was loaded or changed, so neither file is rewritten.
					Assert.Equal("kept", File.ReadAllText(collections));
					Assert.Equal("kept", File.ReadAllText(dir + "#2303"));

					form = Ui.StartMain();
					// Closing while maximized keeps the 700 × 500 saved by the earlier close.
					form.WindowState = FormWindowState.Maximized;
					form.Close();
					Assert.Equal(700, Settings.Default.Form1Width);
					Assert.Equal(500, Settings.Default.Form1Height);
				});
			}
			finally
			{
				Directory.Delete(dir);
				File.Delete(dir + "#2303");
				File.Delete(collections);
				File.Delete(Application.StartupPath + "#21899");
			}
		}
	}
}
