using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PictureBrowser.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
	/// <summary>
	/// Drives the program's forms from a test: each test body runs on its own STA thread with a
	/// Windows Forms synchronisation context, as the program's UI thread does.
	/// </summary>
	internal static class Ui
	{
		/// <summary>The first exception that escaped an event handler of the program.</summary>
		public static Exception HandlerFailure;

		public static void Run(Action body)
		{
			Exception failure = null;
			HandlerFailure = null;
			Thread thread = new Thread(() =>
			{
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				// Mono posts every WindowsFormsSynchronizationContext callback (a worker's
				// completion) through one static control made on the first test's thread, which
				// has ended; a control of this thread takes its place.
				Control poster = new Control();
				poster.CreateControl();
				typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", All)?.SetValue(null, poster);
				Application.ThreadException += (s, e) => HandlerFailure = HandlerFailure ?? e.Exception;
				try { body(); }
				catch (Exception e) { failure = e; }
				finally
				{
					foreach (Form form in Application.OpenForms.Cast())
						form.Dispose();
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
				throw new Exception(failure.Message, failure);
		}

		private static Form[] Cast(this FormCollection forms)
		{
			Form[] copy = new Form[forms.Count];
			((System.Collections.ICollection)forms).CopyTo(copy, 0);
			return copy;
		}

		/// <summary>
		/// Runs body with a new scratch folder as the current directory and removes it afterwards.
		/// On Linux a Windows path string such as "C:\lib\a.png" is a file name there.
		/// </summary>
		public static void InScratchFolder(Action<string> body)
		{
			string previous = Directory.GetCurrentDirectory();
			string dir = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
			try { body(dir); }
			finally
			{
				Directory.SetCurrentDirectory(previous);
				Directory.Delete(dir, true);
			}
		}

		/// <summary>Pumps messages until the condition holds; fails after the time limit.</summary>
		public static void Pump(Func<bool> until, int limitMs = 20000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(limitMs);
			while (!until())
			{
				if (HandlerFailure != null)
					throw new Exception("event handler failed: " + HandlerFailure.Message, HandlerFailure);
				if (DateTime.Now > end)
					throw new TimeoutException("condition not reached");
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public static void Wait(int ms)
		{
			DateTime end = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		/// <summary>
		/// Runs an action that opens modal windows (message boxes, dialogs) and answers each one
		/// with the given result as it appears, after typing the given text, if any, into its
		/// text box. Returns the captions of the windows answered.
		/// </summary>
		public static string[] Answer(DialogResult result, Action action, string typed = null)
		{
			var seen = new System.Collections.Generic.List<string>();
			var timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms.Cast())
				{
					if (form.Modal && form.Visible)
					{
						if (typed != null)
							form.Controls.OfType<TextBox>().First().Text = typed;
						seen.Add(form.Text);
						form.DialogResult = result;
					}
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return seen.ToArray();
		}

		/// <summary>The main window's status text.</summary>
		public static string Status(MainForm2 form) => Get<ToolStripStatusLabel>(form, "statusLabel").Text;

		private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object target, string name)
		{
			Type type = target as Type ?? target.GetType();
			FieldInfo field = type.GetField(name, All);
			if (field != null)
				return (T)field.GetValue(target is Type ? null : target);
			return (T)type.GetProperty(name, All).GetValue(target is Type ? null : target);
		}

		public static void Set(object target, string name, object value)
		{
			Type type = target as Type ?? target.GetType();
			type.GetField(name, All).SetValue(target is Type ? null : target, value);
		}

		public static object Call(object target, string name, params object[] args)
		{
			Type type = target as Type ?? target.GetType();
			foreach (MethodInfo method in type.GetMethods(All))
			{
				if (method.Name == name && method.GetParameters().Length == args.Length)
				{
					try { return method.Invoke(target is Type ? null : target, args); }
					catch (TargetInvocationException e) { throw e.InnerException; }
				}
			}
			throw new MissingMethodException(type.Name, name);
		}

		/// <summary>Settings back to their defaults and the catalogue's shared lists emptied.</summary>
		public static void Reset()
		{
			Settings.Default.Reset();
			Settings.Default.FirstTimeRun = false;
			CatalogScanner.Drives = null;
			CatalogScanner.DriveEntries.Clear();
			CatalogScanner.LibraryFolders.Clear();
			CatalogScanner.ExcludedFolders.Clear();
			CatalogScanner.ScanRecords.Clear();
			CatalogScanner.TitleRecords.Clear();
			CatalogScanner.ExcludedNames.Clear();
			CatalogScanner.IsDataLoaded = false;
			CatalogScanner.IsTitlesLoaded = false;
			CatalogScanner.EnableScanning = true;
		}

		/// <summary>Opens the main window as Program.Main does and waits for its start-up load.</summary>
		public static MainForm2 StartMain()
		{
			MainForm2 form = new MainForm2();
			form.Show();
			Pump(() => CatalogScanner.IsTitlesLoaded);
			return form;
		}
	}
}
