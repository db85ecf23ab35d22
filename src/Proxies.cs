// The framework calls that the program's code reaches through small static proxy classes
// (ServiceHolder075.Invoke(panel) and the like): each member does the one framework operation
// that its call sites need.
using AppSettings = PictureBrowser.Properties.Settings;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using Microsoft.VisualBasic.MyServices;
using PictureBrowser.Properties;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System;

namespace App
{
	/// <summary>
	/// The settings accessor: every zero-argument member hands out the settings store, and the
	/// bool members read the view mode.
	/// </summary>
	internal static class AppHost
	{
		public static Settings Invoke() => Settings.Default;
		public static Settings Call() => Settings.Default;
		public static Settings Get() => Settings.Default;
		public static Settings InvokeStatic() => Settings.Default;
		public static Settings Run() => Settings.Default;
		public static Settings Execute() => Settings.Default;
		public static Settings Current() => Settings.Default;
		public static Settings cdd042628ddbe738e68d5f3bb04b3f150() => Settings.Default;
		public static bool GetFlag() => !Settings.Default.TitlesOnlyView;
		public static bool IsHosted() => !Settings.Default.TitlesOnlyView;
		public static bool IsRootView() => Settings.Default.TitlesOnlyView;
	}

	internal static class AppRunner
	{
		internal static void Invoke(Control c) => c.Show();
	}

	// Scrolling (0 = off, 1..3).
	internal static class ArgumentIndexReader
	{
		internal static int Invoke(AppSettings s) => s.Scrolling;
	}

	// TN_Size (thumbnail size choice 1..5).
	internal static class ArgumentSelector
	{
		internal static int Invoke(AppSettings s) => s.TN_Size;
	}

	internal static class BitmapDisposer
	{
		internal static void Invoke(Image i) => i.Dispose();
	}

	internal static class BitmapFactory
	{
		internal static Image Invoke(int width, int height) => new Bitmap(width, height);
	}

	// TitlesOnlyView (view mode), not a negation.
	internal static class BooleanNegator
	{
		internal static bool Invoke(AppSettings s) => s.TitlesOnlyView;
		internal static bool Call(AppSettings s) => s.TitlesOnlyView;
	}

	// Control.Name, compared to tell controls apart.
	internal static class ButtonHeight
	{
		internal static string Invoke(Control c) => c.Name;
	}

	internal static class ButtonImageSetter
	{
		internal static void Invoke(Button b, Image i) => b.Image = i;
	}

	internal static class c06b5219911352ea6761a84df9221d696
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, IComparer<string> c) => l.Sort(c);
	}

	internal static class c0c4875aeae1d15cf26ea34b23998ef5d
	{
		internal static ToolStripMenuItem cdd042628ddbe738e68d5f3bb04b3f150(string text) => new ToolStripMenuItem(text);
	}

	internal static class c154e7ba1e048c6ef97f5f3b8f6403284
	{
		internal static int cdd042628ddbe738e68d5f3bb04b3f150(double d) => Convert.ToInt32(d);
	}

	internal static class c18e708c9a36516d039ba29ff43877cf6
	{
		internal static string[] cdd042628ddbe738e68d5f3bb04b3f150(string path) => Directory.GetFiles(path);
	}

	// DelSysTags (hidden built-in label graphics).
	internal static class c1dce7124eb385cd08c3702941566fac9
	{
		internal static string c377b1b8f3c1c28cfcc0d9a80458101e0(AppSettings s) => s.DelSysTags;
	}

	internal static class c228495c1e6cc60904e4e414af0be40d8
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItem i, EventHandler h) => i.Click += h;
	}

	internal static class c2c24704ba3482b46dc0e28456996c6fc
	{
		internal static ToolStripSeparator cdd042628ddbe738e68d5f3bb04b3f150() => new ToolStripSeparator();
	}

	internal static class c2d79fc53f07d6cc2088741b846a71ab7
	{
		internal static bool c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, string s) => l.Contains(s);
	}

	internal static class c2f794bdf0960f7b61fb011e693837edf
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItem i, object v) => i.Tag = v;
	}

	internal static class c33ac59963fcd7796c33904e4ba239296
	{
		internal static double cdd042628ddbe738e68d5f3bb04b3f150(double a, double b) => a / b;
	}

	internal static class c3574f102daa453423a01d5a0a98a8c81
	{
		internal static void cdd042628ddbe738e68d5f3bb04b3f150(string source, string destination) => File.Move(source, destination);
	}

	// Generic: the list holds MainForm2's private ImageEntry.
	internal static class c369c048619401fb0b52a774f8639d6f3
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0<T>(List<T> l, int i, T e) => l[i] = e;
	}

	internal static class c98f092b76f5dd1cc76e5ed0350729045
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, IEnumerable<string> items) => l.AddRange(items);
	}

	internal static class c9dbe3ddfa768ab995e1c22ce36c86b97
	{
		internal static List<CatalogScanner.LabelPair> cdd042628ddbe738e68d5f3bb04b3f150() => new List<CatalogScanner.LabelPair>();
	}

	internal static class ca93b094a7d486cb50606c3a102a42aa6
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.LabelPair> l, CatalogScanner.LabelPair p) => l.Add(p);
	}

	internal static class ca960f53662ee0259df1e9fef6701644a
	{
		internal static double cdd042628ddbe738e68d5f3bb04b3f150(double d, MidpointRounding mode) => Math.Round(d, mode);
	}

	internal static class CalculateThumbnailSize
	{
		internal static FormCollection openFormsSet => Application.OpenForms;
	}

	internal static class cc485d98d35b3c69a3c158dba1a38d959
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItemCollection c) => c.Clear();
	}

	internal static class CharArrayConverter
	{
		internal static char[] Invoke(string s) => s.ToCharArray();
	}

	internal static class CheckBoxSetter
	{
		internal static void Invoke(CheckBox c, bool v) => c.Checked = v;
	}

	internal static class CheckedSetter
	{
		internal static void Invoke(RadioButton r, bool v) => r.Checked = v;
	}

	// With ChildCounter: the width of the left pane.
	internal static class ChildCollection
	{
		internal static SplitterPanel Invoke(SplitContainer s) => s.Panel1;
	}

	internal static class ChildCounter
	{
		internal static int Invoke(SplitterPanel p) => p.Width;
	}

	internal static class ChildOrder
	{
		internal static void Invoke(Control c, int width) => c.Width = width;
	}

	internal static class ChildrenAccessor
	{
		internal static VScrollProperties Invoke(ScrollableControl c) => c.VerticalScroll;
	}

	internal static class ClickBinder
	{
		internal static void Invoke(ToolStripItem i, EventHandler h) => i.Click += h;
	}

	internal static class ClickHandlerAdder
	{
		internal static void Invoke(ToolStripItem i, EventHandler h) => i.Click += h;
	}

	internal static class ClientHeightGetter
	{
		internal static int Invoke(Control c) => c.Height;
		internal static int Call(Control c) => c.Height;
		internal static int Get(Control c) => c.Height;
	}

	internal static class ColumnAdder
	{
		internal static int Invoke(ListView.ColumnHeaderCollection columns, ColumnHeader h) => columns.Add(h);
	}

	internal static class ColumnHeaderFactory
	{
		internal static ColumnHeader Invoke() => new ColumnHeader();
	}

	internal static class ColumnsAccessor
	{
		internal static ListView.ColumnHeaderCollection Invoke(ListView l) => l.Columns;
	}

	internal static class ConfirmOptionReader
	{
		internal static bool Invoke(AppSettings s) => s.DeleteConfirmation;
	}

	internal static class ContainerDisposer
	{
		internal static void Invoke(IDisposable d) => d.Dispose();
		internal static void Call(IDisposable d) => d.Dispose();
	}

	internal static class ContentPanel
	{
		internal static void Invoke(Control c) => c.SuspendLayout();
	}

	internal static class ControlAttach
	{
		internal static bool Invoke(Control c) => c.Focus();
	}

	internal static class ControlClearer
	{
		internal static void Invoke(Control c) => c.ResumeLayout();
	}

	internal static class ControlCollection2
	{
		internal static Size Call(Image i) => i.Size;
		internal static Size Invoke(Image i) => i.Size;
	}

	internal static class ControlEnabler2
	{
		internal static void Invoke(Control c, bool v) => c.Enabled = v;
	}

	internal static class ControlLocationGetter
	{
		internal static Point Invoke(Control c) => c.Location;
	}

	internal static class ControlNameWriter
	{
		internal static void Invoke(Control.ControlCollection controls, Control c) => controls.Add(c);
	}

	// TN_Size (thumbnail size choice 1..5).
	internal static class ControlOpacity
	{
		internal static void Invoke(AppSettings s, int v) => s.TN_Size = (byte)v;
	}

	internal static class ControlParentLookup
	{
		internal static Image Invoke(Label l) => l.Image;
	}

	internal static class ControlRemover
	{
		internal static void Invoke(Control c) => c.Dispose();
		internal static void Get(Form f) => f.Hide();
	}

	// GraphicsLocation (label-graphics folder).
	internal static class ControlRoot
	{
		internal static string Invoke(AppSettings s) => s.GraphicsLocation;
	}

	internal static class ControlsAction
	{
		internal static void Invoke(Control.ControlCollection controls) => controls.Clear();
	}

	internal static class ControlStateReader
	{
		internal static bool Invoke(Control c) => c.Focused;
	}

	internal static class ControlTagWriter
	{
		internal static void Invoke(Control.ControlCollection controls, string key) => controls.RemoveByKey(key);
	}

	internal static class ControlVisibility
	{
		internal static void Invoke(Control c, bool v) => c.Visible = v;
	}

	// Control.ControlCollection and ToolStripItemCollection both implement ICollection.
	internal static class CountReader2
	{
		internal static int Invoke(ICollection c) => c.Count;
		internal static int c377b1b8f3c1c28cfcc0d9a80458101e0(ICollection c) => c.Count;
	}

	internal static class CursorLocator
	{
		internal static Point Call() => Cursor.Position;
	}

	// The icon for SetStatusMessage: a fresh PictureBox, i.e. no image.
	internal static class CursorState
	{
		internal static PictureBox Get() => new PictureBox();
		internal static PictureBox Idle() => new PictureBox();
		internal static PictureBox Invoke() => new PictureBox();
		internal static PictureBox InvokeStatic() => new PictureBox();
		internal static PictureBox cdd042628ddbe738e68d5f3bb04b3f150() => new PictureBox();
	}

	internal static class DialogResultCast
	{
		internal static DialogResult InvokeStatic(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
	}

	internal static class DialogText
	{
		internal static void Invoke(FolderBrowserDialog d, string s) => d.Description = s;
	}

	internal static class DirectoryInfoFactory
	{
		internal static DirectoryInfo Call(string path) => new DirectoryInfo(path);
	}

	internal static class DragEffectDefault
	{
		internal static Cursor Call() => Cursors.Default;
	}

	// Cursor setter.
	internal static class DragStarter
	{
		internal static void Invoke(Control c, Cursor cursor) => c.Cursor = cursor;
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(Control c, Cursor cursor) => c.Cursor = cursor;
	}

	internal static class DropDownCheck
	{
		internal static bool Invoke(ToolStripMenuItem m) => m.HasDropDownItems;
	}

	internal static class EmptyMenuItemFactory
	{
		internal static ToolStripMenuItem InvokeStatic() => new ToolStripMenuItem();
	}

	// Back colour of the panels and labels of the modes not selected: the default (inherited) one.
	internal static class EmptyValueProvider
	{
		internal static Color Call() => Color.Empty;
	}

	internal static class EndTrimmer
	{
		internal static string Invoke(string s, char[] chars) => s.TrimEnd(chars);
	}

	// Generic: the lists hold MainForm2's private ImageEntry.
	internal static class EntryAt
	{
		internal static T Invoke<T>(List<T> l, int i) => l[i];
		internal static T Call<T>(List<T> l, int i) => l[i];
		internal static T c377b1b8f3c1c28cfcc0d9a80458101e0<T>(List<T> l, int i) => l[i];
	}

	internal static class EntryListAdder
	{
		internal static void Invoke(List<CatalogScanner.DriveEntry> l, CatalogScanner.DriveEntry e) => l.Add(e);
	}

	// Needs MainForm2.ImageEntry to be internal (no argument to infer a type parameter from).
	internal static class EntryListFactory
	{
		internal static List<MainForm2.ImageEntry> Call() => new List<MainForm2.ImageEntry>();
	}

	internal static class EntryRemover
	{
		internal static void Invoke<T>(List<T> l, int i) => l.RemoveAt(i);
	}

	internal static class EntrySetter
	{
		internal static void Invoke<T>(List<T> l, int i, T e) => l[i] = e;
	}

	internal static class EnumeratorCurrent
	{
		internal static object Invoke(IEnumerator e) => e.Current;
	}

	internal static class EnumeratorMoveNextChecker
	{
		internal static bool Invoke(IEnumerator e) => e.MoveNext();
	}

	internal static class Enumerators
	{
		internal static IEnumerator Invoke(IEnumerable c) => c.GetEnumerator();
	}

	// Same event as the tile picture's DoubleClick wiring in BuildTitleTiles/BuildGalleryFolderTiles.
	internal static class EventBinder
	{
		internal static void Invoke(Control c, EventHandler h) => c.DoubleClick += h;
	}

	internal static class FileCopier
	{
		internal static void Invoke(string source, string destination, bool overwrite) => File.Copy(source, destination, overwrite);
	}

	internal static class FileDeleter
	{
		internal static void Invoke(FileSystemProxy fs, string path, UIOption showUI, RecycleOption recycle) => fs.DeleteFile(path, showUI, recycle);
	}

	internal static class FileInfoFactory
	{
		internal static FileInfo Call(string path) => new FileInfo(path);
	}

	internal static class FileLister
	{
		internal static string[] Call(string path) => Directory.GetFiles(path);
	}

	internal static class FileMover
	{
		internal static void Call(string source, string destination) => File.Move(source, destination);
	}

	internal static class FileNameReader
	{
		internal static string Invoke(string path) => Path.GetFileName(path);
	}

	internal static class FileStreamFactory
	{
		internal static FileStream Invoke(string path, FileMode mode, FileAccess access) => new FileStream(path, mode, access);
	}

	internal static class FileSystemAccessor
	{
		internal static FileSystemProxy InvokeStatic(ServerComputer c) => c.FileSystem;
	}

	internal static class FolderDialogPrompt
	{
		internal static DialogResult Invoke(FolderBrowserDialog d) => d.ShowDialog();
	}

	internal static class FolderPicker
	{
		internal static string Invoke(FolderBrowserDialog d) => d.SelectedPath;
	}

	internal static class FormatHelper
	{
		internal static string Invoke(string format, object arg) => string.Format(format, arg);
		internal static string Call(string format, object arg) => string.Format(format, arg);
		internal static string cdd042628ddbe738e68d5f3bb04b3f150(string format, object arg) => string.Format(format, arg);
	}

	// Top, not a height.
	internal static class FormHeightGetter
	{
		internal static int Call(Control c) => c.Top;
		internal static int Get(Control c) => c.Top;
	}

	// ShowRandomImage (random picture instead of the first).
	internal static class ImageValidator
	{
		internal static bool Invoke(AppSettings s) => s.ShowRandomImage;
		internal static bool IsValid(AppSettings s) => s.ShowRandomImage;
	}

	internal static class IndexFinder
	{
		internal static int Invoke(string s, string value) => s.IndexOf(value);
		internal static int Invoke(string s, string value, int startIndex) => s.IndexOf(value, startIndex);
	}

	internal static class InstanceHolder004
	{
		internal static void Invoke(List<CatalogScanner.ScanRecord> l, int i) => l.RemoveAt(i);
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.ScanRecord> l, int i) => l.RemoveAt(i);
	}

	internal static class InstanceHolder007
	{
		internal static void Call(StreamWriter w) => w.Close();
	}

	internal static class InstanceHolder009
	{
		internal static Color Call() => Color.Transparent;
	}

	// Gallery (collection) names list.
	internal static class InstanceHolder010
	{
		internal static string Invoke(AppSettings s) => s.Locations;
	}

	internal static class InstanceHolder011
	{
		internal static CatalogScanner.ScanRecord Invoke(List<CatalogScanner.ScanRecord> l, int i) => l[i];
		internal static CatalogScanner.ScanRecord c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.ScanRecord> l, int i) => l[i];
	}

	internal static class InstanceHolder012
	{
		internal static FileAttributes Invoke(FileSystemInfo f) => f.Attributes;
	}

	internal static class InstanceHolder020
	{
		internal static string Call(ref double d) => d.ToString();
	}

	internal static class InstanceHolder024
	{
		internal static string Invoke(string s, char[] chars) => s.Trim(chars);
	}

	internal static class InstanceHolder026
	{
		internal static void Invoke(List<CatalogScanner.ScanRecord> l, int i, CatalogScanner.ScanRecord r) => l.Insert(i, r);
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.ScanRecord> l, int i, CatalogScanner.ScanRecord r) => l.Insert(i, r);
	}

	internal static class InstanceHolder030
	{
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.LabelPair> l, int i, CatalogScanner.LabelPair p) => l[i] = p;
	}

	// Same event as the thumbnail PictureBox's own HandleThumbnailClick wiring (BuildPictureStrip).
	internal static class InstanceHolder033
	{
		internal static void Invoke(Control c, MouseEventHandler h) => c.MouseDown += h;
	}

	internal static class InstanceHolder034
	{
		internal static StringBuilder Invoke() => new StringBuilder();
	}

	internal static class InstanceHolder043
	{
		internal static string Invoke(ToolStripItem i) => i.Name;
	}

	internal static class InstanceHolder044
	{
		internal static string InvokeStatic(ref int n) => n.ToString();
	}

	internal static class InstanceHolder047
	{
		internal static bool Call(string s, string prefix) => s.StartsWith(prefix);
	}

	internal static class InstanceHolder049
	{
		internal static bool Invoke(string path) => File.Exists(path);
		internal static bool Call(string path) => File.Exists(path);
		internal static bool Get(string path) => File.Exists(path);
		internal static bool cdd042628ddbe738e68d5f3bb04b3f150(string path) => File.Exists(path);
	}

	internal static class InstanceHolder050
	{
		internal static CatalogScanner.LabelPair c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.LabelPair> l, int i) => l[i];
	}

	internal static class InstanceHolder053
	{
		internal static int Invoke(Image i) => i.Height;
	}

	internal static class InstanceHolder058
	{
		internal static int Invoke(Control.ControlCollection c, string key) => c.IndexOfKey(key);
	}

	internal static class InstanceHolder059
	{
		internal static bool Invoke(string s, string value) => s.EndsWith(value);
		internal static bool c377b1b8f3c1c28cfcc0d9a80458101e0(string s, string value) => s.EndsWith(value);
	}

	internal static class InstanceHolder060
	{
		internal static void Call(Graphics g, InterpolationMode m) => g.InterpolationMode = m;
	}

	internal static class InstanceHolder065
	{
		internal static void Invoke(ColumnHeader c, int width) => c.Width = width;
	}

	internal static class InstanceHolder066
	{
		internal static void Invoke(Control c, Point p) => c.Location = p;
	}

	// Back colour of the panel and label of the selected mode (the others get EmptyValueProvider).
	internal static class InstanceHolder068
	{
		internal static Color Call() => SystemColors.GradientActiveCaption;
	}

	internal static class InstanceHolder073
	{
		internal static bool Invoke(PictureBrowser.Properties.Settings s) => s.ShufflingConfirm;
	}

	internal static class InstanceHolder075
	{
		internal static void Invoke(TextBox t) => t.SelectAll();
	}

	internal static class InstanceHolder078
	{
		internal static int Get(ref Rectangle r) => r.Height;
	}

	internal static class InstanceHolder084
	{
		internal static string Invoke(string[] parts) => string.Concat(parts);
	}

	internal static class InstanceHolder086
	{
		internal static void Invoke(PictureBrowser.Properties.Settings s) => s.Save();
		internal static void Call(PictureBrowser.Properties.Settings s) => s.Save();
	}

	internal static class InstanceHolder089
	{
		internal static ToolStripItemCollection Invoke(ToolStripMenuItem m) => m.DropDownItems;
		internal static ToolStripItemCollection c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripMenuItem m) => m.DropDownItems;
	}

	internal static class InstanceHolder092
	{
		internal static void Invoke(List<string> l, int index) => l.RemoveAt(index);
	}

	internal static class InstanceHolder095
	{
		internal static bool Invoke(string a, string b, StringComparison c) => a.StartsWith(b, c);
		internal static bool c377b1b8f3c1c28cfcc0d9a80458101e0(string a, string b, StringComparison c) => a.StartsWith(b, c);
	}

	internal static class InstanceHolder097
	{
		internal static void Invoke() => Application.DoEvents();
		internal static void Call() => Application.DoEvents();
		internal static void Run() => Application.DoEvents();
		internal static void InvokeStatic() => Application.DoEvents();
		internal static void Execute() => Application.DoEvents();
		internal static void cdd042628ddbe738e68d5f3bb04b3f150() => Application.DoEvents();
	}

	internal static class InstanceHolder100
	{
		internal static void Invoke(List<CatalogScanner.ScanRecord> l, CatalogScanner.ScanRecord r) => l.Add(r);
	}

	internal static class InstanceHolder103
	{
		internal static void Call(Graphics g, Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit) => g.DrawImage(image, destRect, srcRect, unit);
	}

	internal static class InstanceHolder105
	{
		internal static string Invoke(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);
	}

	internal static class InstanceHolder106
	{
		internal static void Invoke(Control c, int height) => c.Height = height;
	}

	internal static class InstanceHolder107
	{
		internal static int Call(ref Point p) => p.X;
		internal static int Get(ref Point p) => p.X;
	}

	internal static class InstanceHolder109
	{
		internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c);
		internal static string Call(string a, string b, string c) => string.Concat(a, b, c);
		internal static string InvokeStatic(string a, string b, string c) => string.Concat(a, b, c);
		internal static string Run(string a, string b, string c) => string.Concat(a, b, c);
		internal static string cdd042628ddbe738e68d5f3bb04b3f150(string a, string b, string c) => string.Concat(a, b, c);
	}

	internal static class InstanceHolder113
	{
		internal static bool Invoke(string a, string b) => a == b;
	}

	internal static class InstanceHolder115
	{
		internal static CatalogScanner.DriveEntry Invoke(ref List<CatalogScanner.DriveEntry>.Enumerator e) => e.Current;
	}

	internal static class InstanceHolder120
	{
		internal static void Invoke(ToolStripItem i, string text) => i.Text = text;
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItem i, string text) => i.Text = text;
	}

	// The application icon; InternalHolder113 assigns it to Form.Icon.
	internal static class InstanceHolder121
	{
		internal static Icon Invoke() => PictureBrowser.Properties.Resources.AppIcon;
		internal static Icon GetValue() => PictureBrowser.Properties.Resources.AppIcon;
	}

	internal static class InstanceHolder133
	{
		internal static object Invoke(Image i) => i.Tag;
	}

	internal static class InstanceHolder136
	{
		internal static StringBuilder Call(StringBuilder sb, string s) => sb.Append(s);
	}

	internal static class InstanceHolder137
	{
		internal static int Invoke(SplitContainer s) => s.SplitterDistance;
	}

	internal static class InstanceHolder138
	{
		internal static bool Call(char c) => char.IsDigit(c);
	}

	internal static class InstanceHolder145
	{
		internal static object Invoke(ToolStripItem i) => i.Tag;
		internal static object c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItem i) => i.Tag;
	}

	internal static class InstanceHolder149
	{
		internal static ToolStripItemCollection Invoke(ToolStrip t) => t.Items;
		internal static ToolStripItemCollection c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStrip t) => t.Items;
	}

	internal static class InternalHolder07
	{
		internal static Microsoft.VisualBasic.Devices.Computer InvokeStatic() => new Microsoft.VisualBasic.Devices.Computer();
	}

	internal static class InternalHolder105
	{
		internal static double cdd042628ddbe738e68d5f3bb04b3f150(int n) => Convert.ToDouble(n);
	}

	internal static class InternalHolder113
	{
		internal static void Invoke(Form f, Icon icon) => f.Icon = icon;
	}

	internal static class InternalHolder115
	{
		internal static FormCollection Invoke() => Application.OpenForms;
		internal static FormCollection Call() => Application.OpenForms;
		internal static FormCollection Get() => Application.OpenForms;
		internal static FormCollection Run() => Application.OpenForms;
	}

	internal static class InternalHolder117
	{
		internal static DirectoryInfo Invoke(string path) => Directory.CreateDirectory(path);
	}

	internal static class InternalHolder121
	{
		internal static string[] Invoke(string path) => Directory.GetFiles(path);
	}

	// Whether the main form holds the focus when a drag from the menu ends (ReshowSeparateWindow).
	internal static class InternalHolder127
	{
		internal static bool Invoke(Form f) => f.ContainsFocus;
	}

	internal static class InternalHolder129
	{
		internal static string Invoke() => Application.StartupPath;
	}

	internal static class InternalHolder137
	{
		internal static Guid cdd042628ddbe738e68d5f3bb04b3f150() => Guid.NewGuid();
	}

	internal static class InternalHolder138
	{
		internal static bool Invoke(ref List<CatalogScanner.DriveEntry>.Enumerator e) => e.MoveNext();
	}

	internal static class InternalHolder142
	{
		internal static StreamWriter Invoke(Stream s) => new StreamWriter(s);
	}

	internal static class InternalHolder19
	{
		internal static Size Call(Control c) => c.ClientSize;
		internal static Size Get(Control c) => c.ClientSize;
	}

	internal static class InternalHolder21
	{
		internal static int Invoke(Control c) => c.Left;
		internal static int Call(Control c) => c.Left;
		internal static int Get(Control c) => c.Left;
	}

	internal static class InternalHolder28
	{
		internal static void Call(string source, string destination) => Directory.Move(source, destination);
	}

	internal static class InternalHolder34
	{
		internal static void Invoke(Control c, int top) => c.Top = top;
	}

	internal static class InternalHolder36
	{
		internal static bool Invoke(string path) => Directory.Exists(path);
		internal static bool Call(string path) => Directory.Exists(path);
		internal static bool InvokeStatic(string path) => Directory.Exists(path);
		internal static bool cdd042628ddbe738e68d5f3bb04b3f150(string path) => Directory.Exists(path);
	}

	internal static class InternalHolder39
	{
		internal static bool Invoke(Control c) => c.Visible;
		internal static bool c377b1b8f3c1c28cfcc0d9a80458101e0(Control c) => c.Visible;
	}

	internal static class InternalHolder52
	{
		internal static Cursor InvokeStatic() => Cursors.WaitCursor;
		internal static Cursor cdd042628ddbe738e68d5f3bb04b3f150() => Cursors.WaitCursor;
	}

	internal static class InternalHolder56
	{
		internal static Graphics Invoke(Image i) => Graphics.FromImage(i);
	}

	internal static class InternalHolder64
	{
		internal static List<string> Call() => new List<string>();
		internal static List<string> InvokeStatic() => new List<string>();
		internal static List<string> cdd042628ddbe738e68d5f3bb04b3f150() => new List<string>();
	}

	internal static class InvokeRequiredCheck
	{
		internal static bool Invoke(Control c) => c.InvokeRequired;
	}

	internal static class ItemAdder
	{
		internal static void Invoke(List<string> l, string s) => l.Add(s);
		internal static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, string s) => l.Add(s);
	}

	internal static class ItemFactory
	{
		internal static ToolStripMenuItem Run() => new ToolStripMenuItem();
	}

	internal static class ItemInserter
	{
		internal static void Invoke(List<string> l, int index, string s) => l.Insert(index, s);
	}

	internal static class ItemMover
	{
		internal static void Invoke(ToolStripItemCollection c, int index, ToolStripItem item) => c.Insert(index, item);
	}

	internal static class ItemSelector
	{
		internal static void Invoke(Control c) => c.Select();
	}

	internal static class ItemValueSetter
	{
		internal static void Invoke(ToolStripItem i, object value) => i.Tag = value;
	}

	internal static class LabelFactory
	{
		internal static Label Call() => new Label();
	}

	internal static class LabelNameSetter
	{
		internal static void Invoke(Control c, object value) => c.Tag = value;
	}

	internal static class LabelTextSetter
	{
		internal static void Invoke(Control c, Color color) => c.BackColor = color;
	}

	internal static class LabelVisibilitySetter
	{
		internal static void Invoke(Label l, bool value) => l.AutoSize = value;
	}

	internal static class LaunchOnExitReader
	{
		internal static bool Invoke(PictureBrowser.Properties.Settings s) => s.OpenStart;
	}

	internal static class LeftSetter
	{
		internal static void Invoke(Control c, int left) => c.Left = left;
	}

	internal static class LicenseChecker
	{
		internal static bool Invoke(PictureBrowser.Properties.Settings s) => s.FirstTimeRun;
	}

	// Generic because the element type (MainForm2.ImageEntry) is private to MainForm2.
	internal static class ListAdder
	{
		internal static void Invoke<T>(List<T> l, T item) => l.Add(item);
	}

	internal static class ListChecker
	{
		internal static bool Invoke(List<string> l, string s) => l.Contains(s);
	}

	internal static class ListCounter
	{
		internal static int Invoke(List<string> l) => l.Count;
		internal static int Call(List<string> l) => l.Count;
		internal static int c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l) => l.Count;
	}

	internal static class ListFinalizer
	{
		public static void Invoke(List<string> l) => l.Clear();
	}

	internal static class ListSetter
	{
		public static void Invoke(List<CatalogScanner.ScanRecord> l, int i, CatalogScanner.ScanRecord r) => l[i] = r;
		public static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.ScanRecord> l, int i, CatalogScanner.ScanRecord r) => l[i] = r;
	}

	// Generic where the element type is MainForm2's private ImageEntry.
	internal static class ListSorter
	{
		public static void Invoke(List<string> l, IComparer<string> c) => l.Sort(c);
		public static void c377b1b8f3c1c28cfcc0d9a80458101e0<T>(List<T> l, IComparer<T> c) => l.Sort(c);
	}

	internal static class MenuItemFactory
	{
		public static ToolStripMenuItem Call() => new ToolStripMenuItem();
		public static ToolStripMenuItem InvokeStatic(string t) => new ToolStripMenuItem(t);
		public static ToolStripMenuItem Run(string t) => new ToolStripMenuItem(t);
	}

	internal static class MenuPositioner
	{
		public static void Invoke(ContextMenuStrip m, int x, int y) => m.Show(x, y);
	}

	// Same event as the plain-code tile wiring (MainForm2.5.cs: tile.MouseClick += OnLabelMouseDown).
	internal static class MouseClickBinder
	{
		public static void Invoke(Control c, MouseEventHandler h) => c.MouseClick += h;
	}

	internal static class NumberParser
	{
		public static double Call(string s) => double.Parse(s);
	}

	internal static class PathSeparatorAppender
	{
		public static string Call(string s, object o) => string.Concat(s, o);
		public static string Invoke(string s, object o) => string.Concat(s, o);
	}

	internal static class PointConverter
	{
		public static int Call(ref Point p) => p.Y;
	}

	internal static class PrimaryScreenGetter
	{
		public static Screen Get() => Screen.PrimaryScreen;
	}

	internal static class ProcessLauncher
	{
		public static void Call(string p) => Process.Start(p);
	}

	// Generic: the lists hold MainForm2's private ImageEntry.
	internal static class ProtectedHolder01
	{
		public static int Call<T>(List<T> l) => l.Count;
		public static int Invoke<T>(List<T> l) => l.Count;
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0<T>(List<T> l) => l.Count;
	}

	internal static class ProtectedHolder104
	{
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(string s) => s.ToUpper();
	}

	internal static class ProtectedHolder106
	{
		public static bool Invoke(Settings s) => s.ShufflingConfirm;
	}

	internal static class ProtectedHolder108
	{
		public static int Invoke(Image i) => i.Width;
	}

	internal static class ProtectedHolder109
	{
		public static void Invoke(TabControl t, int i) => t.SelectedIndex = i;
	}

	internal static class ProtectedHolder111
	{
		public static void Invoke(ToolStripItem l, Image i) => l.Image = i;
	}

	internal static class ProtectedHolder114
	{
		public static void Invoke(Control c, Size s) => c.Size = s;
	}

	internal static class ProtectedHolder116
	{
		public static void Invoke(PictureBox p, Image i) => p.Image = i;
	}

	internal static class ProtectedHolder12
	{
		public static bool Invoke(ScrollProperties s) => s.Visible;
	}

	internal static class ProtectedHolder123
	{
		public static Keys Invoke(KeyEventArgs e) => e.KeyCode;
	}

	internal static class ProtectedHolder125
	{
		public static int Call(Random r, int a, int b) => r.Next(a, b);
	}

	internal static class ProtectedHolder128
	{
		public static bool Invoke(ToolStripMenuItem m) => m.Checked;
	}

	internal static class ProtectedHolder131
	{
		public static Image Invoke(PictureBox p) => p.Image;
	}

	internal static class ProtectedHolder14
	{
		public static ToolStrip Invoke(ToolStripItem i) => i.Owner;
	}

	internal static class ProtectedHolder140
	{
		public static string Invoke(string s, int w, char c) => s.PadLeft(w, c);
	}

	internal static class ProtectedHolder141
	{
		public static int Call(string s, char c) => s.IndexOf(c);
		public static int Invoke(string s, char c) => s.IndexOf(c);
	}

	internal static class ProtectedHolder147
	{
		public static void Invoke(Settings s, int v) => s.Form1Top = v;
	}

	internal static class ProtectedHolder17
	{
		public static void Invoke(FileSystemProxy fs, string p, UIOption ui, RecycleOption rc) => fs.DeleteDirectory(p, ui, rc);
	}

	internal static class ProtectedHolder20
	{
		public static string Call(string s, int a, int n) => s.Substring(a, n);
		public static string Invoke(string s, int a, int n) => s.Substring(a, n);
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(string s, int a, int n) => s.Substring(a, n);
	}

	internal static class ProtectedHolder33
	{
		public static bool Invoke(Settings s) => s.RandomizeGalleries;
	}

	internal static class ProtectedHolder38
	{
		public static Control Invoke(Control c) => c.Parent;
	}

	internal static class ProtectedHolder47
	{
		public static bool Invoke(string s, string v, StringComparison c) => s.EndsWith(v, c);
	}

	internal static class ProtectedHolder48
	{
		public static ToolStripItem Invoke(ToolStripItemCollection c, int i) => c[i];
		public static ToolStripItem c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItemCollection c, int i) => c[i];
	}

	internal static class ProtectedHolder54
	{
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.LabelPair> l) => l.Count;
	}

	internal static class ProtectedHolder70
	{
		public static string[] Invoke(string s, char[] sep, StringSplitOptions o) => s.Split(sep, o);
	}

	internal static class ProtectedHolder72
	{
		public static void Invoke(Settings s, int v) => s.Form1Height = v;
	}

	internal static class ProtectedHolder75
	{
		public static void Call(Settings s, string v) => s.DatabasePath = v;
		public static void Invoke(Settings s, string v) => s.DatabasePath = v;
	}

	internal static class ProtectedHolder76
	{
		public static void Invoke(ColumnHeader c, string t) => c.Text = t;
	}

	internal static class ProtectedHolder80
	{
		public static void Invoke(Control c) => c.Refresh();
	}

	internal static class ProtectedHolder81
	{
		public static Size Invoke(Control c) => c.Size;
	}

	internal static class ProtectedHolder82
	{
		public static void Invoke(Control.ControlCollection cc, Control c, int i) => cc.SetChildIndex(c, i);
	}

	internal static class ProtectedHolder86
	{
		public static string Invoke(Control c) => c.Text;
	}

	internal static class ProtectedHolder88
	{
		public static string Call(string s, int i) => s.Substring(i);
		public static string Invoke(string s, int i) => s.Substring(i);
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(string s, int i) => s.Substring(i);
	}

	internal static class RandomIndex
	{
		public static int Invoke(Random r, int n) => r.Next(n);
	}

	internal static class RandomSource
	{
		public static Random Call() => new Random();
		public static Random Invoke() => new Random();
	}

	internal static class RangeAdder
	{
		public static void Invoke(List<string> l, IEnumerable<string> x) => l.AddRange(x);
	}

	internal static class RangeInserter
	{
		public static void Invoke(List<string> l, int i, IEnumerable<string> x) => l.InsertRange(i, x);
		public static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, int i, IEnumerable<string> x) => l.InsertRange(i, x);
	}

	internal static class ScreenMetrics
	{
		public static int Call(Control c) => c.Width;
		public static int Get(Control c) => c.Width;
		public static int Invoke(Control c) => c.Width;
	}

	internal static class SelectionSetter
	{
		public static void Invoke(ToolStripItemCollection c, int i) => c.RemoveAt(i);
		public static void c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItemCollection c, int i) => c.RemoveAt(i);
	}

	internal static class SeparatorFactory
	{
		public static ToolStripSeparator InvokeStatic() => new ToolStripSeparator();
	}

	internal static class SeparatorFinder
	{
		public static int Invoke(string s, string v) => s.IndexOf(v);
	}

	internal static class ServiceHolder001
	{
		public static int Invoke(List<CatalogScanner.DriveEntry> l) => l.Count;
	}

	internal static class ServiceHolder003
	{
		public static void Invoke(Settings s, int v) => s.Form1Left = v;
	}

	internal static class ServiceHolder005
	{
		public static void Invoke(ToolStripItem i, bool v) => i.Visible = v;
	}

	internal static class ServiceHolder006
	{
		public static string Call(string a, string b, string c, string d) => string.Concat(a, b, c, d);
		public static string cdd042628ddbe738e68d5f3bb04b3f150(string a, string b, string c, string d) => string.Concat(a, b, c, d);
	}

	internal static class ServiceHolder008
	{
		public static int Get(ref Rectangle r) => r.Width;
	}

	internal static class ServiceHolder011
	{
		public static DialogResult Invoke(string text, string caption, MessageBoxButtons b, MessageBoxIcon i) => MessageBox.Show(text, caption, b, i);
	}

	internal static class ServiceHolder013
	{
		public static string[] Call(string p) => Directory.GetDirectories(p);
		public static string[] Invoke(string p) => Directory.GetDirectories(p);
		public static string[] cdd042628ddbe738e68d5f3bb04b3f150(string p) => Directory.GetDirectories(p);
	}

	// The one call of ExitApplication, the handler of the Tools menu's Exit item: ends the program.
	internal static class ServiceHolder014
	{
		public static void Call() => Application.Exit();
	}

	internal static class ServiceHolder015
	{
		public static void cdd042628ddbe738e68d5f3bb04b3f150(string p, bool r) => Directory.Delete(p, r);
	}

	internal static class ServiceHolder022
	{
		public static void Invoke(List<CatalogScanner.DriveEntry> l) => l.Clear();
	}

	internal static class ServiceHolder024
	{
		public static void Invoke(IDisposable c) => c.Dispose();
	}

	internal static class ServiceHolder025
	{
		public static Cursor InvokeStatic() => Cursors.Default;
		public static Cursor cdd042628ddbe738e68d5f3bb04b3f150() => Cursors.Default;
	}

	internal static class ServiceHolder029
	{
		public static string Call(List<string> l, int i) => l[i];
		public static string Invoke(List<string> l, int i) => l[i];
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, int i) => l[i];
	}

	internal static class ServiceHolder031
	{
		public static int Invoke(ToolStripItemCollection c, ToolStripItem i) => c.Add(i);
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItemCollection c, ToolStripItem i) => c.Add(i);
	}

	internal static class ServiceHolder034
	{
		public static string[] c377b1b8f3c1c28cfcc0d9a80458101e0(string s, string[] sep, StringSplitOptions o) => s.Split(sep, o);
	}

	internal static class ServiceHolder040
	{
		public static void Invoke(ToolStripItem i, bool v) => i.Enabled = v;
	}

	internal static class ServiceHolder041
	{
		public static string Call(Settings s) => s.DatabasePath;
		public static string Invoke(Settings s) => s.DatabasePath;
	}

	internal static class ServiceHolder043
	{
		public static bool Invoke(string s, string v) => s.Contains(v);
	}

	internal static class ServiceHolder048
	{
		public static void Invoke(Control c, string t) => c.Text = t;
	}

	internal static class ServiceHolder049
	{
		public static ToolStripItem Invoke(ToolStripItemCollection c, string t) => c.Add(t);
	}

	internal static class ServiceHolder050
	{
		public static Control Invoke(Control.ControlCollection cc, int i) => cc[i];
		public static Control c377b1b8f3c1c28cfcc0d9a80458101e0(Control.ControlCollection cc, int i) => cc[i];
	}

	internal static class ServiceHolder051
	{
		public static int Call(string s, char c) => s.LastIndexOf(c);
		public static int Invoke(string s, char c) => s.LastIndexOf(c);
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0(string s, char c) => s.LastIndexOf(c);
	}

	internal static class ServiceHolder057
	{
		public static void Invoke(Settings s, string v) => s.GraphicsLocation = v;
	}

	internal static class ServiceHolder060
	{
		public static void Invoke(Settings s, string v) => s.Locations = v;
	}

	internal static class ServiceHolder063
	{
		public static ToolStripMenuItem cdd042628ddbe738e68d5f3bb04b3f150(string t, Image i) => new ToolStripMenuItem(t, i);
	}

	internal static class ServiceHolder066
	{
		public static void Invoke(ToolStripMenuItem m, bool v) => m.Checked = v;
	}

	internal static class ServiceHolder069
	{
		public static DialogResult Call(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
	}

	internal static class ServiceHolder071
	{
		public static string Invoke(ToolStripItem i) => i.Text;
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(ToolStripItem i) => i.Text;
	}

	internal static class ServiceHolder075
	{
		public static Control.ControlCollection Invoke(Control c) => c.Controls;
		public static Control.ControlCollection c377b1b8f3c1c28cfcc0d9a80458101e0(Control c) => c.Controls;
	}

	internal static class ServiceHolder076
	{
		public static void Call() => System.Media.SystemSounds.Beep.Play();
	}

	// RandomizeTitles
	internal static class ServiceHolder082
	{
		public static bool Invoke(Settings s) => s.RandomizeTitles;
		public static bool c377b1b8f3c1c28cfcc0d9a80458101e0(Settings s) => s.RandomizeTitles;
	}

	internal static class ServiceHolder083
	{
		public static List<CatalogScanner.DriveEntry>.Enumerator Call(List<CatalogScanner.DriveEntry> l) => l.GetEnumerator();
	}

	internal static class ServiceHolder090
	{
		public static void Invoke(Control c) => c.BringToFront();
		public static void Call(Control c) => c.BringToFront();
		public static void InvokeStatic(Control c) => c.BringToFront();
	}

	internal static class ServiceHolder098
	{
		public static int Call(ref Size s) => s.Height;
		public static int Get(ref Size s) => s.Height;
	}

	internal static class ServiceHolder103
	{
		public static void Invoke(Label l, Image i) => l.Image = i;
	}

	internal static class ServiceHolder112
	{
		public static Control Invoke(Control.ControlCollection cc, string key) => cc[key];
	}

	internal static class ServiceHolder115
	{
		public static bool Invoke(string a, string b) => Operators.CompareString(a, b, false) == 0;
		public static bool Call(string a, string b) => Operators.CompareString(a, b, false) == 0;
		public static bool Execute(string a, string b) => Operators.CompareString(a, b, false) == 0;
		public static bool InvokeStatic(string a, string b) => Operators.CompareString(a, b, false) == 0;
		public static bool Run(string a, string b) => Operators.CompareString(a, b, false) == 0;
		public static bool cdd042628ddbe738e68d5f3bb04b3f150(string a, string b) => Operators.CompareString(a, b, false) == 0;
	}

	internal static class ServiceHolder116
	{
		public static string Invoke(string s) => s.ToLower();
	}

	internal static class ServiceHolder117
	{
		public static string Invoke(string a, string b) => string.Concat(a, b);
		public static string Call(string a, string b) => string.Concat(a, b);
		public static string Get(string a, string b) => string.Concat(a, b);
		public static string InvokeStatic(string a, string b) => string.Concat(a, b);
		public static string Run(string a, string b) => string.Concat(a, b);
	}

	internal static class ServiceHolder118
	{
		public static int Invoke(List<CatalogScanner.ScanRecord> l) => l.Count;
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0(List<CatalogScanner.ScanRecord> l) => l.Count;
	}

	// DeleteConfirmation
	internal static class ServiceHolder119
	{
		public static bool Invoke(Settings s) => s.DeleteConfirmation;
	}

	// HorizontalScroll, as in the plain version of the same layout (MainForm2.18.cs:235, :255)
	internal static class ServiceHolder121
	{
		public static HScrollProperties Invoke(ScrollableControl c) => c.HorizontalScroll;
	}

	internal static class ServiceHolder123
	{
		public static void Invoke(Form f) => f.Close();
	}

	// HideDropDown, as in the plain version of the same rebuild (MainForm2.6.cs:154-155)
	internal static class ServiceHolder130
	{
		public static void Invoke(ToolStripDropDownItem i) => i.HideDropDown();
	}

	internal static class ServiceHolder132
	{
		public static void Invoke(Control c, string name) => c.Name = name;
	}

	internal static class ServiceHolder134
	{
		public static void Invoke(Timer t, bool v) => t.Enabled = v;
	}

	internal static class ServiceHolder135
	{
		public static void Invoke(List<string> l, int index, int count) => l.RemoveRange(index, count);
		public static void c377b1b8f3c1c28cfcc0d9a80458101e0(List<string> l, int index, int count) => l.RemoveRange(index, count);
	}

	internal static class ServiceHolder142
	{
		public static MouseButtons Invoke(MouseEventArgs e) => e.Button;
	}

	internal static class ShortcutAccessor
	{
		public static CatalogScanner.DriveEntry Invoke(List<CatalogScanner.DriveEntry> l, int i) => l[i];
	}

	// Form1Width
	internal static class SizeSettingWriter
	{
		public static void Invoke(Settings s, int v) => s.Form1Width = v;
	}

	internal static class SizeWidth
	{
		public static int Call(ref Size s) => s.Width;
		public static int Get(ref Size s) => s.Width;
	}

	internal static class SplitterDistanceSetter
	{
		public static void Invoke(SplitContainer s, int v) => s.SplitterDistance = v;
	}

	internal static class StartTrimmer
	{
		public static string Invoke(string s, char[] chars) => s.TrimStart(chars);
	}

	internal static class StreamCloser
	{
		public static void Call(Stream s) => s.Close();
	}

	internal static class StringChars
	{
		public static char Call(string s, int i) => s[i];
	}

	internal static class StringChecker
	{
		public static bool Invoke(string a, string b) => Operators.CompareString(a, b, false) != 0;
		public static bool Call(string a, string b) => Operators.CompareString(a, b, false) != 0;
		public static bool Get(string a, string b) => Operators.CompareString(a, b, false) != 0;
	}

	internal static class StringIndexer
	{
		public static int Invoke(string s, string v) => s.LastIndexOf(v);
		public static int c377b1b8f3c1c28cfcc0d9a80458101e0(string s, string v) => s.LastIndexOf(v);
	}

	internal static class StringLength
	{
		public static int Invoke(string s) => s.Length;
		public static int Call(string s) => s.Length;
	}

	internal static class StringLocator
	{
		public static int Invoke(string s, string v) => s.IndexOf(v);
	}

	internal static class StringMatcher
	{
		public static bool Invoke(string a, string b, StringComparison c) => string.Equals(a, b, c);
		public static bool Call(string a, string b, StringComparison c) => string.Equals(a, b, c);
		public static bool c377b1b8f3c1c28cfcc0d9a80458101e0(string a, string b, StringComparison c) => string.Equals(a, b, c);
	}

	internal static class StringRemover
	{
		public static string Invoke(string s, string oldValue, string newValue) => s.Replace(oldValue, newValue);
		public static string Call(string s, string oldValue, string newValue) => s.Replace(oldValue, newValue);
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(string s, string oldValue, string newValue) => s.Replace(oldValue, newValue);
	}

	internal static class StringTrimmer
	{
		public static string Invoke(string s) => s.Trim();
	}

	internal static class TagAccessor
	{
		public static object Invoke(Control c) => c.Tag;
		public static object c377b1b8f3c1c28cfcc0d9a80458101e0(Control c) => c.Tag;
	}

	internal static class TagSetter
	{
		public static void Invoke(ToolStripItem i, object v) => i.Tag = v;
	}

	// Conversions.ToString of a Tag, not a Text property
	internal static class TextAccessor
	{
		public static string Invoke(object o) => Conversions.ToString(o);
		public static string c377b1b8f3c1c28cfcc0d9a80458101e0(object o) => Conversions.ToString(o);
	}

	// Resolution (custom thumbnail scale, percent)
	internal static class ThumbnailScaleReader
	{
		public static int Invoke(Settings s) => s.Resolution;
	}

	internal static class ToolTipBinder
	{
		public static void Invoke(ToolTip t, Control c, string text) => t.SetToolTip(c, text);
	}

	internal static class WindowStateGetter
	{
		public static FormWindowState Get(Form f) => f.WindowState;
	}

	internal static class WorkingAreaGetter
	{
		public static Rectangle Invoke(Screen s) => s.WorkingArea;
	}

	internal static class WriterHelper
	{
		public static void Call(TextWriter w, StringBuilder sb) => w.Write(sb);
	}
}
