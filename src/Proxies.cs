// The framework calls that the program's code reaches through small static proxy classes, each
// named after the one framework member it calls (ControlControls.Invoke(panel) is panel.Controls,
// SetControlText.Invoke(label, text) is label.Text = text).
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
	internal static class AddClickHandler
	{
		/// <summary>
		/// The += adds a handler and never replaces one. Calling this twice with the same handler
		/// makes it run twice per click.
		/// </summary>
		internal static void Invoke(ToolStripItem i, EventHandler h) => i.Click += h;
	}

	internal static class AddDoubleClickHandler
	{
		internal static void Invoke(Control c, EventHandler h) => c.DoubleClick += h;
	}

	internal static class AddMouseClickHandler
	{
		internal static void Invoke(Control c, MouseEventHandler h) => c.MouseClick += h;
	}

	internal static class AddMouseDownHandler
	{
		internal static void Invoke(Control c, MouseEventHandler h) => c.MouseDown += h;
	}

	internal static class ApplicationDoEvents
	{
		internal static void Invoke() => Application.DoEvents();
	}

	internal static class ApplicationExit
	{
		internal static void Invoke() => Application.Exit();
	}

	internal static class ApplicationOpenForms
	{
		internal static FormCollection Invoke() => Application.OpenForms;
	}

	internal static class ApplicationStartupPath
	{
		internal static string Invoke() => Application.StartupPath;
	}

	internal static class CharIsDigit
	{
		/// <summary>
		/// char.IsDigit accepts any Unicode decimal digit and not only '0'..'9'. Digits from other
		/// scripts pass this test too.
		/// </summary>
		internal static bool Invoke(char c) => char.IsDigit(c);
	}

	// Control.ControlCollection and ToolStripItemCollection both implement ICollection.
	internal static class CollectionCount
	{
		/// <summary>
		/// Count is read through the non-generic interface, so any ICollection works here, arrays
		/// included.
		/// </summary>
		internal static int Invoke(ICollection c) => c.Count;
	}

	internal static class ColorEmpty
	{
		/// <summary>
		/// Color.Empty is marked by IsEmpty. Assigned to a control's BackColor, it drops the
		/// control's own colour, and the control falls back to its default or its parent's colour.
		/// </summary>
		internal static Color Invoke() => Color.Empty;
	}

	internal static class ColorTransparent
	{
		/// <summary>
		/// Transparent is a real named colour, unlike Color.Empty. As a BackColor it lets the
		/// parent's background show through.
		/// </summary>
		internal static Color Invoke() => Color.Transparent;
	}

	internal static class ColumnHeaderCollectionAdd
	{
		/// <summary>
		/// Returns the index the header now has in the column collection.
		/// </summary>
		internal static int Invoke(ListView.ColumnHeaderCollection columns, ColumnHeader h) => columns.Add(h);
	}

	internal static class ComputerFileSystem
	{
		/// <summary>
		/// Takes a ServerComputer, which Computer derives from, so the object from NewComputer can
		/// be passed here.
		/// </summary>
		internal static FileSystemProxy Invoke(ServerComputer c) => c.FileSystem;
	}

	internal static class ContextMenuStripShow
	{
		/// <summary>
		/// x and y are screen coordinates, the same space as CursorPosition, so the menu can be
		/// shown at the mouse pointer.
		/// </summary>
		internal static void Invoke(ContextMenuStrip m, int x, int y) => m.Show(x, y);
	}

	internal static class ControlBringToFront
	{
		/// <summary>
		/// Moves the control to index 0 of its parent's collection, which is the front of the
		/// z-order.
		/// </summary>
		internal static void Invoke(Control c) => c.BringToFront();
	}

	internal static class ControlClientSize
	{
		/// <summary>
		/// ClientSize leaves out borders and title bar, so for a form it is smaller than Size.
		/// </summary>
		internal static Size Invoke(Control c) => c.ClientSize;
	}

	internal static class ControlCollectionAdd
	{
		/// <summary>
		/// A control belongs to one collection at a time. Adding it here takes it out of its
		/// previous parent.
		/// </summary>
		internal static void Invoke(Control.ControlCollection controls, Control c) => controls.Add(c);
	}

	internal static class ControlCollectionClear
	{
		/// <summary>
		/// Clear detaches every child but does not dispose them. Controls still referenced
		/// elsewhere stay usable.
		/// </summary>
		internal static void Invoke(Control.ControlCollection controls) => controls.Clear();
	}

	internal static class ControlCollectionIndexOfKey
	{
		/// <summary>
		/// Matches on the control's Name without regard to case, and returns -1 when no child has
		/// that name.
		/// </summary>
		internal static int Invoke(Control.ControlCollection c, string key) => c.IndexOfKey(key);
	}

	internal static class ControlCollectionItem
	{
		/// <summary>
		/// The int indexer throws when i is outside 0..Count-1.
		/// </summary>
		internal static Control Invoke(Control.ControlCollection cc, int i) => cc[i];
		/// <summary>
		/// The string indexer looks up by Name, like IndexOfKey, and gives null instead of throwing
		/// when nothing matches.
		/// </summary>
		internal static Control Invoke(Control.ControlCollection cc, string key) => cc[key];
	}

	internal static class ControlCollectionRemoveByKey
	{
		/// <summary>
		/// Removes the first child whose Name matches. An unknown key removes nothing, and the
		/// removed control is not disposed.
		/// </summary>
		internal static void Invoke(Control.ControlCollection controls, string key) => controls.RemoveByKey(key);
	}

	internal static class ControlCollectionSetChildIndex
	{
		/// <summary>
		/// Index 0 is frontmost. A higher index pushes the control further back, which also changes
		/// the order in which docked children are laid out.
		/// </summary>
		internal static void Invoke(Control.ControlCollection cc, Control c, int i) => cc.SetChildIndex(c, i);
	}

	internal static class ControlControls
	{
		internal static Control.ControlCollection Invoke(Control c) => c.Controls;
	}

	internal static class ControlFocus
	{
		/// <summary>
		/// Returns false when the control cannot take focus, for example while it is hidden or
		/// disabled.
		/// </summary>
		internal static bool Invoke(Control c) => c.Focus();
	}

	internal static class ControlFocused
	{
		internal static bool Invoke(Control c) => c.Focused;
	}

	internal static class ControlHeight
	{
		internal static int Invoke(Control c) => c.Height;
	}

	internal static class ControlInvokeRequired
	{
		/// <summary>
		/// True when the caller runs on a thread other than the one that created the control's
		/// handle. Such callers must marshal work onto that thread.
		/// </summary>
		internal static bool Invoke(Control c) => c.InvokeRequired;
	}

	internal static class ControlLeft
	{
		internal static int Invoke(Control c) => c.Left;
	}

	internal static class ControlLocation
	{
		/// <summary>
		/// Location, Left and Top are relative to the parent's client area and not to the screen.
		/// </summary>
		internal static Point Invoke(Control c) => c.Location;
	}

	internal static class ControlName
	{
		internal static string Invoke(Control c) => c.Name;
	}

	internal static class ControlParent
	{
		/// <summary>
		/// Null for a top-level form or for a control not yet added to any collection.
		/// </summary>
		internal static Control Invoke(Control c) => c.Parent;
	}

	internal static class ControlRefresh
	{
		/// <summary>
		/// Refresh invalidates the control and its children and repaints them at once, instead of
		/// waiting for the next paint message.
		/// </summary>
		internal static void Invoke(Control c) => c.Refresh();
	}

	internal static class ControlResumeLayout
	{
		/// <summary>
		/// Layout suspension nests through a counter. Layout runs here only when this call brings
		/// the count back to zero, so every SuspendLayout needs one matching ResumeLayout.
		/// </summary>
		internal static void Invoke(Control c) => c.ResumeLayout();
	}

	internal static class ControlSelect
	{
		internal static void Invoke(Control c) => c.Select();
	}

	internal static class ControlShow
	{
		internal static void Invoke(Control c) => c.Show();
	}

	internal static class ControlSize
	{
		internal static Size Invoke(Control c) => c.Size;
	}

	internal static class ControlSuspendLayout
	{
		/// <summary>
		/// Pair each call with ControlResumeLayout. Until then, size and position changes to
		/// children do not trigger layout.
		/// </summary>
		internal static void Invoke(Control c) => c.SuspendLayout();
	}

	internal static class ControlTag
	{
		internal static object Invoke(Control c) => c.Tag;
	}

	internal static class ControlText
	{
		internal static string Invoke(Control c) => c.Text;
	}

	internal static class ControlTop
	{
		internal static int Invoke(Control c) => c.Top;
	}

	internal static class ControlVisible
	{
		internal static bool Invoke(Control c) => c.Visible;
	}

	internal static class ControlWidth
	{
		internal static int Invoke(Control c) => c.Width;
	}

	internal static class ConversionsToString
	{
		/// <summary>
		/// Uses Visual Basic conversion rules rather than object.ToString.
		/// </summary>
		internal static string Invoke(object o) => Conversions.ToString(o);
	}

	internal static class ConvertToDouble
	{
		/// <summary>
		/// Widening from int to double is exact for every int value.
		/// </summary>
		internal static double Invoke(int n) => Convert.ToDouble(n);
	}

	internal static class ConvertToInt32
	{
		/// <summary>
		/// Rounds to the nearest integer, and halves go to the even neighbour: 2.5 gives 2 and 3.5
		/// gives 4. Values outside the int range throw OverflowException.
		/// </summary>
		internal static int Invoke(double d) => Convert.ToInt32(d);
	}

	internal static class CursorPosition
	{
		/// <summary>
		/// Screen coordinates of the mouse pointer, not relative to any control.
		/// </summary>
		internal static Point Invoke() => Cursor.Position;
	}

	internal static class CursorsDefault
	{
		internal static Cursor Invoke() => Cursors.Default;
	}

	internal static class CursorsWaitCursor
	{
		internal static Cursor Invoke() => Cursors.WaitCursor;
	}

	internal static class DirectoryCreateDirectory
	{
		/// <summary>
		/// Also creates any missing parent folders. If the folder already exists, nothing changes
		/// and its DirectoryInfo is returned.
		/// </summary>
		internal static DirectoryInfo Invoke(string path) => Directory.CreateDirectory(path);
	}

	internal static class DirectoryDelete
	{
		/// <summary>
		/// With r false, a folder that still holds files or subfolders makes this throw
		/// IOException. With r true, its whole contents are deleted permanently first.
		/// </summary>
		internal static void Invoke(string p, bool r) => Directory.Delete(p, r);
	}

	internal static class DirectoryExists
	{
		internal static bool Invoke(string path) => Directory.Exists(path);
	}

	internal static class DirectoryGetDirectories
	{
		/// <summary>
		/// Returns full paths of the immediate subfolders only, in no guaranteed order.
		/// </summary>
		internal static string[] Invoke(string p) => Directory.GetDirectories(p);
	}

	internal static class DirectoryGetFiles
	{
		/// <summary>
		/// Returns full paths, such as the folder path plus a file name, for the files directly in
		/// the folder, in no guaranteed order. Subfolders are not searched.
		/// </summary>
		internal static string[] Invoke(string path) => Directory.GetFiles(path);
	}

	internal static class DirectoryMove
	{
		/// <summary>
		/// Throws IOException if the destination already exists or lies on another volume.
		/// </summary>
		internal static void Invoke(string source, string destination) => Directory.Move(source, destination);
	}

	internal static class DisposableDispose
	{
		internal static void Invoke(IDisposable d) => d.Dispose();
	}

	internal static class DoubleDivide
	{
		/// <summary>
		/// Plain floating-point division never throws: 1 / 0 gives positive infinity and 0 / 0
		/// gives NaN.
		/// </summary>
		internal static double Invoke(double a, double b) => a / b;
	}

	internal static class DoubleParse
	{
		/// <summary>
		/// Parses with the current culture, so the decimal separator depends on the user's regional
		/// settings. Text that does not parse throws FormatException.
		/// </summary>
		internal static double Invoke(string s) => double.Parse(s);
	}

	internal static class DoubleToString
	{
		/// <summary>
		/// The ref only avoids copying the struct and does not change d. The text follows the
		/// current culture's number format.
		/// </summary>
		internal static string Invoke(ref double d) => d.ToString();
	}

	internal static class EnumerableGetEnumerator
	{
		/// <summary>
		/// Non-generic enumeration: the enumerator starts before the first element, so
		/// EnumeratorMoveNext must return true before EnumeratorCurrent is read.
		/// </summary>
		internal static IEnumerator Invoke(IEnumerable c) => c.GetEnumerator();
	}

	internal static class EnumeratorCurrent
	{
		internal static object Invoke(IEnumerator e) => e.Current;
	}

	internal static class EnumeratorMoveNext
	{
		/// <summary>
		/// Returns false once the sequence is exhausted. Changing the underlying collection
		/// meanwhile makes framework collections throw here.
		/// </summary>
		internal static bool Invoke(IEnumerator e) => e.MoveNext();
	}

	internal static class FileCopy
	{
		/// <summary>
		/// With overwrite false, an existing destination file makes this throw IOException.
		/// </summary>
		internal static void Invoke(string source, string destination, bool overwrite) => File.Copy(source, destination, overwrite);
	}

	internal static class FileExists
	{
		internal static bool Invoke(string path) => File.Exists(path);
	}

	internal static class FileMove
	{
		/// <summary>
		/// An existing destination file makes this throw IOException; the two-argument File.Move
		/// never overwrites.
		/// </summary>
		internal static void Invoke(string source, string destination) => File.Move(source, destination);
	}

	internal static class FileSystemDeleteDirectory
	{
		/// <summary>
		/// Goes through the Visual Basic file system layer. RecycleOption decides between the
		/// recycle bin and permanent deletion, and UIOption decides whether the shell's progress
		/// and confirmation dialogs appear.
		/// </summary>
		internal static void Invoke(FileSystemProxy fs, string p, UIOption ui, RecycleOption rc) => fs.DeleteDirectory(p, ui, rc);
	}

	internal static class FileSystemDeleteFile
	{
		/// <summary>
		/// With dialogs shown, a user who cancels makes this overload throw
		/// OperationCanceledException rather than return quietly.
		/// </summary>
		internal static void Invoke(FileSystemProxy fs, string path, UIOption showUI, RecycleOption recycle) => fs.DeleteFile(path, showUI, recycle);
	}

	internal static class FileSystemInfoAttributes
	{
		/// <summary>
		/// A flags value: test single bits with &amp;, for example whether FileAttributes.Hidden is
		/// set.
		/// </summary>
		internal static FileAttributes Invoke(FileSystemInfo f) => f.Attributes;
	}

	internal static class FolderBrowserDialogSelectedPath
	{
		internal static string Invoke(FolderBrowserDialog d) => d.SelectedPath;
	}

	internal static class FolderBrowserDialogShowDialog
	{
		/// <summary>
		/// Blocks until the dialog closes. SelectedPath is meaningful only when the result is
		/// DialogResult.OK.
		/// </summary>
		internal static DialogResult Invoke(FolderBrowserDialog d) => d.ShowDialog();
	}

	internal static class FormClose
	{
		/// <summary>
		/// Close raises FormClosing, which handlers can cancel. A form shown without ShowDialog is
		/// disposed once it closes, unlike FormHide, which keeps it for reuse.
		/// </summary>
		internal static void Invoke(Form f) => f.Close();
	}

	internal static class FormContainsFocus
	{
		/// <summary>
		/// True when the form itself or any control inside it has the input focus.
		/// </summary>
		internal static bool Invoke(Form f) => f.ContainsFocus;
	}

	internal static class FormHide
	{
		internal static void Invoke(Form f) => f.Hide();
	}

	internal static class GetFormWindowState
	{
		internal static FormWindowState Invoke(Form f) => f.WindowState;
	}

	internal static class GraphicsDrawImage
	{
		/// <summary>
		/// Scales the srcRect part of the image into destRect. With GraphicsUnit.Pixel, drawing
		/// source 0,0,800,600 into destination 0,0,200,150 shrinks it to a quarter of each side.
		/// </summary>
		internal static void Invoke(Graphics g, Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit) => g.DrawImage(image, destRect, srcRect, unit);
	}

	internal static class GraphicsFromImage
	{
		/// <summary>
		/// The returned Graphics must be disposed, for example through DisposableDispose. Images
		/// with an indexed pixel format make this throw.
		/// </summary>
		internal static Graphics Invoke(Image i) => Graphics.FromImage(i);
	}

	internal static class GuidNewGuid
	{
		internal static Guid Invoke() => Guid.NewGuid();
	}

	internal static class ImageHeight
	{
		internal static int Invoke(Image i) => i.Height;
	}

	internal static class ImageSize
	{
		internal static Size Invoke(Image i) => i.Size;
	}

	internal static class ImageTag
	{
		internal static object Invoke(Image i) => i.Tag;
	}

	internal static class ImageWidth
	{
		internal static int Invoke(Image i) => i.Width;
	}

	internal static class Int32ToString
	{
		internal static string Invoke(ref int n) => n.ToString();
	}

	internal static class KeyEventArgsKeyCode
	{
		/// <summary>
		/// KeyCode holds the key without modifiers: Ctrl+A gives Keys.A.
		/// </summary>
		internal static Keys Invoke(KeyEventArgs e) => e.KeyCode;
	}

	internal static class LabelImage
	{
		internal static Image Invoke(Label l) => l.Image;
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class ListAdd
	{
		internal static void Invoke<T>(List<T> l, T item) => l.Add(item);
	}

	internal static class ListAddRange
	{
		internal static void Invoke(List<string> l, IEnumerable<string> items) => l.AddRange(items);
	}

	internal static class ListClear
	{
		internal static void Invoke(List<string> l) => l.Clear();
		internal static void Invoke(List<CatalogScanner.DriveEntry> l) => l.Clear();
	}

	internal static class ListContains
	{
		internal static bool Invoke(List<string> l, string s) => l.Contains(s);
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class ListCount
	{
		internal static int Invoke<T>(List<T> l) => l.Count;
	}

	internal static class ListEnumeratorCurrent
	{
		/// <summary>
		/// List&lt;T&gt;.Enumerator is a struct, so the ref makes Current come from the caller's
		/// own enumerator.
		/// </summary>
		internal static CatalogScanner.DriveEntry Invoke(ref List<CatalogScanner.DriveEntry>.Enumerator e) => e.Current;
	}

	internal static class ListEnumeratorMoveNext
	{
		/// <summary>
		/// The ref is needed: passing the struct by value would advance a copy, the caller's
		/// enumerator would never move, and a loop on it would not end.
		/// </summary>
		internal static bool Invoke(ref List<CatalogScanner.DriveEntry>.Enumerator e) => e.MoveNext();
	}

	internal static class ListGetEnumerator
	{
		internal static List<CatalogScanner.DriveEntry>.Enumerator Invoke(List<CatalogScanner.DriveEntry> l) => l.GetEnumerator();
	}

	internal static class ListInsert
	{
		/// <summary>
		/// Index may run from 0 to Count. An index equal to Count appends, and a larger one throws.
		/// </summary>
		internal static void Invoke(List<CatalogScanner.ScanRecord> l, int i, CatalogScanner.ScanRecord r) => l.Insert(i, r);
		internal static void Invoke(List<string> l, int index, string s) => l.Insert(index, s);
	}

	internal static class ListInsertRange
	{
		internal static void Invoke(List<string> l, int i, IEnumerable<string> x) => l.InsertRange(i, x);
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class ListItem
	{
		/// <summary>
		/// Throws ArgumentOutOfRangeException when i is outside 0..Count-1.
		/// </summary>
		internal static T Invoke<T>(List<T> l, int i) => l[i];
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class ListRemoveAt
	{
		/// <summary>
		/// Later items shift down by one. A forward loop that removes at i must not also step i, or
		/// it skips the item that moved into place.
		/// </summary>
		internal static void Invoke<T>(List<T> l, int i) => l.RemoveAt(i);
	}

	internal static class ListRemoveRange
	{
		/// <summary>
		/// Removes count items starting at index, and index plus count must not exceed Count: with
		/// Count 5, RemoveRange(3, 2) removes the last two items.
		/// </summary>
		internal static void Invoke(List<string> l, int index, int count) => l.RemoveRange(index, count);
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class ListSort
	{
		/// <summary>
		/// The sort is not stable, so items the comparer calls equal may change their relative
		/// order.
		/// </summary>
		internal static void Invoke<T>(List<T> l, IComparer<T> c) => l.Sort(c);
	}

	internal static class ListViewColumns
	{
		internal static ListView.ColumnHeaderCollection Invoke(ListView l) => l.Columns;
	}

	internal static class MathRound
	{
		/// <summary>
		/// The mode only matters at exact halves: AwayFromZero turns 2.5 into 3, while ToEven turns
		/// it into 2.
		/// </summary>
		internal static double Invoke(double d, MidpointRounding mode) => Math.Round(d, mode);
	}

	internal static class MessageBoxShow
	{
		/// <summary>
		/// Blocks until the user closes the box and returns the button that was clicked.
		/// </summary>
		internal static DialogResult Invoke(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
		internal static DialogResult Invoke(string text, string caption, MessageBoxButtons b, MessageBoxIcon i) => MessageBox.Show(text, caption, b, i);
		internal static DialogResult Invoke(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
	}

	internal static class MouseEventArgsButton
	{
		internal static MouseButtons Invoke(MouseEventArgs e) => e.Button;
	}

	internal static class NewBitmap
	{
		/// <summary>
		/// Creates a 32-bit ARGB bitmap. Width or height of zero or less throws ArgumentException,
		/// and the caller owns and must dispose the image.
		/// </summary>
		internal static Image Invoke(int width, int height) => new Bitmap(width, height);
	}

	internal static class NewColumnHeader
	{
		internal static ColumnHeader Invoke() => new ColumnHeader();
	}

	internal static class NewComputer
	{
		internal static Microsoft.VisualBasic.Devices.Computer Invoke() => new Microsoft.VisualBasic.Devices.Computer();
	}

	internal static class NewDirectoryInfo
	{
		internal static DirectoryInfo Invoke(string path) => new DirectoryInfo(path);
	}

	internal static class NewFileInfo
	{
		/// <summary>
		/// Constructing FileInfo or DirectoryInfo does not touch the disk, so the path need not
		/// exist yet.
		/// </summary>
		internal static FileInfo Invoke(string path) => new FileInfo(path);
	}

	internal static class NewFileStream
	{
		/// <summary>
		/// The FileMode decides what happens to an existing file: Create truncates it, and
		/// CreateNew throws if it exists.
		/// </summary>
		internal static FileStream Invoke(string path, FileMode mode, FileAccess access) => new FileStream(path, mode, access);
	}

	// Needs MainForm2.ImageEntry to be internal (no argument to infer a type parameter from).
	internal static class NewImageEntryList
	{
		internal static List<MainForm2.ImageEntry> Invoke() => new List<MainForm2.ImageEntry>();
	}

	internal static class NewLabel
	{
		internal static Label Invoke() => new Label();
	}

	internal static class NewLabelPairList
	{
		internal static List<CatalogScanner.LabelPair> Invoke() => new List<CatalogScanner.LabelPair>();
	}

	internal static class NewPictureBox
	{
		internal static PictureBox Invoke() => new PictureBox();
	}

	internal static class NewRandom
	{
		internal static Random Invoke() => new Random();
	}

	internal static class NewStreamWriter
	{
		/// <summary>
		/// Writes UTF-8 without a byte-order mark. Closing the writer also closes the stream passed
		/// in.
		/// </summary>
		internal static StreamWriter Invoke(Stream s) => new StreamWriter(s);
	}

	internal static class NewStringBuilder
	{
		internal static StringBuilder Invoke() => new StringBuilder();
	}

	internal static class NewStringList
	{
		internal static List<string> Invoke() => new List<string>();
	}

	internal static class NewToolStripMenuItem
	{
		internal static ToolStripMenuItem Invoke(string text) => new ToolStripMenuItem(text);
		internal static ToolStripMenuItem Invoke() => new ToolStripMenuItem();
		internal static ToolStripMenuItem Invoke(string t, Image i) => new ToolStripMenuItem(t, i);
	}

	internal static class NewToolStripSeparator
	{
		internal static ToolStripSeparator Invoke() => new ToolStripSeparator();
	}

	internal static class PathGetFileName
	{
		/// <summary>
		/// Returns the text after the last directory separator, so a full path yields only the file
		/// name, and a path ending in a separator yields an empty string.
		/// </summary>
		internal static string Invoke(string path) => Path.GetFileName(path);
	}

	internal static class PictureBoxImage
	{
		internal static Image Invoke(PictureBox p) => p.Image;
	}

	internal static class PointX
	{
		internal static int Invoke(ref Point p) => p.X;
	}

	internal static class PointY
	{
		internal static int Invoke(ref Point p) => p.Y;
	}

	internal static class ProcessStart
	{
		internal static void Invoke(string p) => Process.Start(p);
	}

	internal static class RandomNext
	{
		/// <summary>
		/// The lower bound is inclusive and the upper bound exclusive: Next(1, 6) returns 1 to 5.
		/// If a is greater than b, it throws.
		/// </summary>
		internal static int Invoke(Random r, int a, int b) => r.Next(a, b);
		/// <summary>
		/// Returns 0 to n-1, or 0 when n is 0. A negative n throws.
		/// </summary>
		internal static int Invoke(Random r, int n) => r.Next(n);
	}

	internal static class RectangleHeight
	{
		internal static int Invoke(ref Rectangle r) => r.Height;
	}

	internal static class RectangleWidth
	{
		internal static int Invoke(ref Rectangle r) => r.Width;
	}

	internal static class ResourcesAppIcon
	{
		internal static Icon Invoke() => PictureBrowser.Properties.Resources.AppIcon;
	}

	internal static class ScreenPrimaryScreen
	{
		internal static Screen Invoke() => Screen.PrimaryScreen;
	}

	internal static class ScreenWorkingArea
	{
		/// <summary>
		/// The working area leaves out the taskbar and docked toolbars, so it can be smaller than
		/// the screen bounds.
		/// </summary>
		internal static Rectangle Invoke(Screen s) => s.WorkingArea;
	}

	internal static class ScrollableControlHorizontalScroll
	{
		internal static HScrollProperties Invoke(ScrollableControl c) => c.HorizontalScroll;
	}

	internal static class ScrollableControlVerticalScroll
	{
		internal static VScrollProperties Invoke(ScrollableControl c) => c.VerticalScroll;
	}

	internal static class ScrollPropertiesVisible
	{
		/// <summary>
		/// Shows whether that scroll bar is currently displayed. The scroll bar appears only when
		/// the content overflows or scrolling is forced.
		/// </summary>
		internal static bool Invoke(ScrollProperties s) => s.Visible;
	}

	internal static class SetButtonImage
	{
		internal static void Invoke(Button b, Image i) => b.Image = i;
	}

	internal static class SetCheckBoxChecked
	{
		internal static void Invoke(CheckBox c, bool v) => c.Checked = v;
	}

	internal static class SetColumnHeaderText
	{
		internal static void Invoke(ColumnHeader c, string t) => c.Text = t;
	}

	internal static class SetColumnHeaderWidth
	{
		internal static void Invoke(ColumnHeader c, int width) => c.Width = width;
	}

	internal static class SetControlBackColor
	{
		internal static void Invoke(Control c, Color color) => c.BackColor = color;
	}

	internal static class SetControlCursor
	{
		internal static void Invoke(Control c, Cursor cursor) => c.Cursor = cursor;
	}

	internal static class SetControlEnabled
	{
		internal static void Invoke(Control c, bool v) => c.Enabled = v;
	}

	internal static class SetControlHeight
	{
		internal static void Invoke(Control c, int height) => c.Height = height;
	}

	internal static class SetControlLeft
	{
		internal static void Invoke(Control c, int left) => c.Left = left;
	}

	internal static class SetControlLocation
	{
		internal static void Invoke(Control c, Point p) => c.Location = p;
	}

	internal static class SetControlName
	{
		internal static void Invoke(Control c, string name) => c.Name = name;
	}

	internal static class SetControlSize
	{
		internal static void Invoke(Control c, Size s) => c.Size = s;
	}

	internal static class SetControlTag
	{
		internal static void Invoke(Control c, object value) => c.Tag = value;
	}

	internal static class SetControlText
	{
		internal static void Invoke(Control c, string t) => c.Text = t;
	}

	internal static class SetControlTop
	{
		internal static void Invoke(Control c, int top) => c.Top = top;
	}

	internal static class SetControlVisible
	{
		/// <summary>
		/// Setting Visible to false hides the children too, and they report Visible false while the
		/// parent is hidden.
		/// </summary>
		internal static void Invoke(Control c, bool v) => c.Visible = v;
	}

	internal static class SetControlWidth
	{
		internal static void Invoke(Control c, int width) => c.Width = width;
	}

	internal static class SetFolderBrowserDialogDescription
	{
		internal static void Invoke(FolderBrowserDialog d, string s) => d.Description = s;
	}

	internal static class SetFormIcon
	{
		internal static void Invoke(Form f, Icon icon) => f.Icon = icon;
	}

	internal static class SetGraphicsInterpolationMode
	{
		/// <summary>
		/// Affects only drawing done through this Graphics afterwards, so set it before
		/// GraphicsDrawImage.
		/// </summary>
		internal static void Invoke(Graphics g, InterpolationMode m) => g.InterpolationMode = m;
	}

	internal static class SetLabelAutoSize
	{
		/// <summary>
		/// With AutoSize true, the label resizes to its text, and widths set by hand are
		/// overridden.
		/// </summary>
		internal static void Invoke(Label l, bool value) => l.AutoSize = value;
	}

	internal static class SetLabelImage
	{
		internal static void Invoke(Label l, Image i) => l.Image = i;
	}

	// Generic: some of the lists hold MainForm2's private ImageEntry.
	internal static class SetListItem
	{
		internal static void Invoke<T>(List<T> l, int i, T e) => l[i] = e;
	}

	internal static class SetPictureBoxImage
	{
		/// <summary>
		/// The previous image is not disposed when it is replaced; whoever created it still owns
		/// it.
		/// </summary>
		internal static void Invoke(PictureBox p, Image i) => p.Image = i;
	}

	internal static class SetRadioButtonChecked
	{
		/// <summary>
		/// Setting true unchecks the other automatically checked radio buttons in the same
		/// container.
		/// </summary>
		internal static void Invoke(RadioButton r, bool v) => r.Checked = v;
	}

	internal static class SetSettingsDatabasePath
	{
		/// <summary>
		/// Settings setters change only the in-memory value; SettingsSave is what persists them.
		/// </summary>
		internal static void Invoke(Settings s, string v) => s.DatabasePath = v;
	}

	internal static class SetSettingsForm1Height
	{
		internal static void Invoke(Settings s, int v) => s.Form1Height = v;
	}

	internal static class SetSettingsForm1Left
	{
		internal static void Invoke(Settings s, int v) => s.Form1Left = v;
	}

	internal static class SetSettingsForm1Top
	{
		internal static void Invoke(Settings s, int v) => s.Form1Top = v;
	}

	internal static class SetSettingsForm1Width
	{
		internal static void Invoke(Settings s, int v) => s.Form1Width = v;
	}

	internal static class SetSettingsGraphicsLocation
	{
		internal static void Invoke(Settings s, string v) => s.GraphicsLocation = v;
	}

	internal static class SetSettingsLocations
	{
		internal static void Invoke(Settings s, string v) => s.Locations = v;
	}

	// TN_Size (thumbnail size choice 1..5).
	internal static class SetSettingsTN_Size
	{
		/// <summary>
		/// The cast keeps only the low 8 bits in an unchecked context, so 300 would be stored as
		/// 44, while 1..5 pass unchanged.
		/// </summary>
		internal static void Invoke(Settings s, int v) => s.TN_Size = (byte)v;
	}

	internal static class SetSplitContainerSplitterDistance
	{
		/// <summary>
		/// A distance below Panel1MinSize, or one that leaves Panel2 less than its minimum, throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		internal static void Invoke(SplitContainer s, int v) => s.SplitterDistance = v;
	}

	internal static class SetTabControlSelectedIndex
	{
		internal static void Invoke(TabControl t, int i) => t.SelectedIndex = i;
	}

	internal static class SetTimerEnabled
	{
		/// <summary>
		/// Enabled true starts the timer and false stops it, like Start and Stop.
		/// </summary>
		internal static void Invoke(Timer t, bool v) => t.Enabled = v;
	}

	internal static class SettingsDatabasePath
	{
		internal static string Invoke(Settings s) => s.DatabasePath;
	}

	internal static class SettingsDefault
	{
		internal static Settings Invoke() => Settings.Default;
	}

	internal static class SettingsDeleteConfirmation
	{
		internal static bool Invoke(Settings s) => s.DeleteConfirmation;
	}

	// DelSysTags (hidden built-in label graphics).
	internal static class SettingsDelSysTags
	{
		internal static string Invoke(Settings s) => s.DelSysTags;
	}

	internal static class SettingsFirstTimeRun
	{
		internal static bool Invoke(Settings s) => s.FirstTimeRun;
	}

	// GraphicsLocation (label-graphics folder).
	internal static class SettingsGraphicsLocation
	{
		internal static string Invoke(Settings s) => s.GraphicsLocation;
	}

	// Gallery (collection) names list.
	internal static class SettingsLocations
	{
		internal static string Invoke(Settings s) => s.Locations;
	}

	internal static class SettingsNotTitlesOnlyView
	{
		/// <summary>
		/// Reads Settings.Default directly instead of taking an instance, and returns the opposite
		/// of SettingsTitlesOnlyView.
		/// </summary>
		internal static bool Invoke() => !Settings.Default.TitlesOnlyView;
	}

	internal static class SettingsOpenStart
	{
		internal static bool Invoke(Settings s) => s.OpenStart;
	}

	internal static class SettingsRandomizeGalleries
	{
		internal static bool Invoke(Settings s) => s.RandomizeGalleries;
	}

	internal static class SettingsRandomizeTitles
	{
		internal static bool Invoke(Settings s) => s.RandomizeTitles;
	}

	// Resolution (custom thumbnail scale, percent).
	internal static class SettingsResolution
	{
		internal static int Invoke(Settings s) => s.Resolution;
	}

	internal static class SettingsSave
	{
		/// <summary>
		/// Writes the current user-scoped values to the user's configuration file.
		/// </summary>
		internal static void Invoke(Settings s) => s.Save();
	}

	// Scrolling (0 = off, 1..3).
	internal static class SettingsScrolling
	{
		internal static int Invoke(Settings s) => s.Scrolling;
	}

	// ShowRandomImage (random picture instead of the first).
	internal static class SettingsShowRandomImage
	{
		internal static bool Invoke(Settings s) => s.ShowRandomImage;
	}

	internal static class SettingsShufflingConfirm
	{
		internal static bool Invoke(Settings s) => s.ShufflingConfirm;
	}

	internal static class SettingsTitlesOnlyView
	{
		internal static bool Invoke() => Settings.Default.TitlesOnlyView;
		internal static bool Invoke(Settings s) => s.TitlesOnlyView;
	}

	// TN_Size (thumbnail size choice 1..5).
	internal static class SettingsTN_Size
	{
		internal static int Invoke(Settings s) => s.TN_Size;
	}

	internal static class SetToolStripItemEnabled
	{
		internal static void Invoke(ToolStripItem i, bool v) => i.Enabled = v;
	}

	internal static class SetToolStripItemImage
	{
		internal static void Invoke(ToolStripItem l, Image i) => l.Image = i;
	}

	internal static class SetToolStripItemTag
	{
		internal static void Invoke(ToolStripItem i, object v) => i.Tag = v;
	}

	internal static class SetToolStripItemText
	{
		internal static void Invoke(ToolStripItem i, string text) => i.Text = text;
	}

	internal static class SetToolStripItemVisible
	{
		internal static void Invoke(ToolStripItem i, bool v) => i.Visible = v;
	}

	internal static class SetToolStripMenuItemChecked
	{
		internal static void Invoke(ToolStripMenuItem m, bool v) => m.Checked = v;
	}

	internal static class SizeHeight
	{
		internal static int Invoke(ref Size s) => s.Height;
	}

	internal static class SizeWidth
	{
		internal static int Invoke(ref Size s) => s.Width;
	}

	internal static class SplitContainerPanel1
	{
		internal static SplitterPanel Invoke(SplitContainer s) => s.Panel1;
	}

	internal static class SplitContainerSplitterDistance
	{
		internal static int Invoke(SplitContainer s) => s.SplitterDistance;
	}

	internal static class SplitterPanelWidth
	{
		internal static int Invoke(SplitterPanel p) => p.Width;
	}

	internal static class StreamClose
	{
		/// <summary>
		/// Close also disposes the stream, so it cannot be used afterwards.
		/// </summary>
		internal static void Invoke(Stream s) => s.Close();
	}

	internal static class StreamWriterClose
	{
		/// <summary>
		/// Flushes buffered text before closing the writer and the stream under it.
		/// </summary>
		internal static void Invoke(StreamWriter w) => w.Close();
	}

	internal static class StringBuilderAppend
	{
		internal static StringBuilder Invoke(StringBuilder sb, string s) => sb.Append(s);
	}

	internal static class StringChars
	{
		internal static char Invoke(string s, int i) => s[i];
	}

	internal static class StringCompareEqual
	{
		/// <summary>
		/// Visual Basic string comparison treats null like an empty string, so null and "" count as
		/// equal here, unlike StringEqualsOperator. The false selects binary, case-sensitive
		/// comparison.
		/// </summary>
		internal static bool Invoke(string a, string b) => Operators.CompareString(a, b, false) == 0;
	}

	internal static class StringCompareNotEqual
	{
		internal static bool Invoke(string a, string b) => Operators.CompareString(a, b, false) != 0;
	}

	internal static class StringConcat
	{
		/// <summary>
		/// Null parts are treated as empty strings, so concatenating never throws on a null
		/// element.
		/// </summary>
		internal static string Invoke(string[] parts) => string.Concat(parts);
		internal static string Invoke(string a, string b, string c) => string.Concat(a, b, c);
		/// <summary>
		/// Appends o's ToString text, or nothing when o is null.
		/// </summary>
		internal static string Invoke(string s, object o) => string.Concat(s, o);
		internal static string Invoke(string a, string b, string c, string d) => string.Concat(a, b, c, d);
		internal static string Invoke(string a, string b) => string.Concat(a, b);
	}

	internal static class StringContains
	{
		/// <summary>
		/// Ordinal and case-sensitive. A null s throws NullReferenceException.
		/// </summary>
		internal static bool Invoke(string s, string v) => s.Contains(v);
	}

	internal static class StringEndsWith
	{
		/// <summary>
		/// This overload compares with the current culture's rules. The overload with
		/// StringComparison lets callers ask for ordinal or case-insensitive matching.
		/// </summary>
		internal static bool Invoke(string s, string value) => s.EndsWith(value);
		internal static bool Invoke(string s, string v, StringComparison c) => s.EndsWith(v, c);
	}

	internal static class StringEquals
	{
		/// <summary>
		/// The static form accepts nulls: two nulls are equal, and a null never equals "".
		/// </summary>
		internal static bool Invoke(string a, string b, StringComparison c) => string.Equals(a, b, c);
	}

	internal static class StringEqualsOperator
	{
		/// <summary>
		/// Ordinal comparison that tells null from "", unlike StringCompareEqual.
		/// </summary>
		internal static bool Invoke(string a, string b) => a == b;
	}

	internal static class StringFormat
	{
		/// <summary>
		/// The format's {0} placeholders are replaced by arg's text.
		/// </summary>
		internal static string Invoke(string format, object arg) => string.Format(format, arg);
	}

	internal static class StringIndexOf
	{
		/// <summary>
		/// The string overloads compare with the current culture, while the char overload is
		/// ordinal. All return -1 when nothing is found.
		/// </summary>
		internal static int Invoke(string s, string value) => s.IndexOf(value);
		/// <summary>
		/// Searching starts at startIndex, which may equal Length and is then simply not found. A
		/// larger value throws.
		/// </summary>
		internal static int Invoke(string s, string value, int startIndex) => s.IndexOf(value, startIndex);
		internal static int Invoke(string s, char c) => s.IndexOf(c);
	}

	internal static class StringLastIndexOf
	{
		internal static int Invoke(string s, char c) => s.LastIndexOf(c);
		internal static int Invoke(string s, string v) => s.LastIndexOf(v);
	}

	internal static class StringLength
	{
		internal static int Invoke(string s) => s.Length;
	}

	internal static class StringPadLeft
	{
		/// <summary>
		/// Pads on the left up to width w: "7".PadLeft(3, '0') gives "007". A string already w long
		/// or longer comes back unchanged.
		/// </summary>
		internal static string Invoke(string s, int w, char c) => s.PadLeft(w, c);
	}

	internal static class StringReplace
	{
		internal static string Invoke(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar);
		/// <summary>
		/// Replaces every occurrence and not just the first. An empty oldValue throws.
		/// </summary>
		internal static string Invoke(string s, string oldValue, string newValue) => s.Replace(oldValue, newValue);
	}

	internal static class StringSplit
	{
		/// <summary>
		/// With RemoveEmptyEntries, "a;;b" split on ';' gives "a" and "b"; with None it gives "a",
		/// "" and "b".
		/// </summary>
		internal static string[] Invoke(string s, char[] sep, StringSplitOptions o) => s.Split(sep, o);
		internal static string[] Invoke(string s, string[] sep, StringSplitOptions o) => s.Split(sep, o);
	}

	internal static class StringStartsWith
	{
		internal static bool Invoke(string s, string prefix) => s.StartsWith(prefix);
		internal static bool Invoke(string a, string b, StringComparison c) => a.StartsWith(b, c);
	}

	internal static class StringSubstring
	{
		/// <summary>
		/// Takes n characters starting at a: "IMG_0012".Substring(4, 4) gives "0012". It throws
		/// when a plus n exceeds Length.
		/// </summary>
		internal static string Invoke(string s, int a, int n) => s.Substring(a, n);
		internal static string Invoke(string s, int i) => s.Substring(i);
	}

	internal static class StringToCharArray
	{
		internal static char[] Invoke(string s) => s.ToCharArray();
	}

	internal static class StringToLower
	{
		/// <summary>
		/// Uses the current culture's casing rules, so the same text can map differently under
		/// different regional settings.
		/// </summary>
		internal static string Invoke(string s) => s.ToLower();
	}

	internal static class StringToUpper
	{
		internal static string Invoke(string s) => s.ToUpper();
	}

	internal static class StringTrim
	{
		/// <summary>
		/// Strips any of the given characters from both ends only: "__a_b__" trimmed of '_' gives
		/// "a_b". A null or empty array trims whitespace instead.
		/// </summary>
		internal static string Invoke(string s, char[] chars) => s.Trim(chars);
		internal static string Invoke(string s) => s.Trim();
	}

	internal static class StringTrimEnd
	{
		internal static string Invoke(string s, char[] chars) => s.TrimEnd(chars);
	}

	internal static class StringTrimStart
	{
		internal static string Invoke(string s, char[] chars) => s.TrimStart(chars);
	}

	internal static class SystemColorsGradientActiveCaption
	{
		internal static Color Invoke() => SystemColors.GradientActiveCaption;
	}

	internal static class SystemSoundsBeepPlay
	{
		internal static void Invoke() => System.Media.SystemSounds.Beep.Play();
	}

	internal static class TextBoxSelectAll
	{
		internal static void Invoke(TextBox t) => t.SelectAll();
	}

	internal static class TextWriterWrite
	{
		internal static void Invoke(TextWriter w, StringBuilder sb) => w.Write(sb);
	}

	internal static class ToolStripDropDownItemHideDropDown
	{
		internal static void Invoke(ToolStripDropDownItem i) => i.HideDropDown();
	}

	internal static class ToolStripItemCollectionAdd
	{
		internal static int Invoke(ToolStripItemCollection c, ToolStripItem i) => c.Add(i);
		/// <summary>
		/// The string overload creates the owner's default item type for that text and returns it.
		/// </summary>
		internal static ToolStripItem Invoke(ToolStripItemCollection c, string t) => c.Add(t);
	}

	internal static class ToolStripItemCollectionClear
	{
		internal static void Invoke(ToolStripItemCollection c) => c.Clear();
	}

	internal static class ToolStripItemCollectionInsert
	{
		/// <summary>
		/// Adding an item here takes it out of any collection that held it before.
		/// </summary>
		internal static void Invoke(ToolStripItemCollection c, int index, ToolStripItem item) => c.Insert(index, item);
	}

	internal static class ToolStripItemCollectionItem
	{
		internal static ToolStripItem Invoke(ToolStripItemCollection c, int i) => c[i];
	}

	internal static class ToolStripItemCollectionRemoveAt
	{
		internal static void Invoke(ToolStripItemCollection c, int i) => c.RemoveAt(i);
	}

	internal static class ToolStripItemName
	{
		internal static string Invoke(ToolStripItem i) => i.Name;
	}

	internal static class ToolStripItemOwner
	{
		/// <summary>
		/// Null until the item has been added to a ToolStrip or a drop-down.
		/// </summary>
		internal static ToolStrip Invoke(ToolStripItem i) => i.Owner;
	}

	internal static class ToolStripItems
	{
		internal static ToolStripItemCollection Invoke(ToolStrip t) => t.Items;
	}

	internal static class ToolStripItemTag
	{
		internal static object Invoke(ToolStripItem i) => i.Tag;
	}

	internal static class ToolStripItemText
	{
		internal static string Invoke(ToolStripItem i) => i.Text;
	}

	internal static class ToolStripMenuItemChecked
	{
		internal static bool Invoke(ToolStripMenuItem m) => m.Checked;
	}

	internal static class ToolStripMenuItemDropDownItems
	{
		internal static ToolStripItemCollection Invoke(ToolStripMenuItem m) => m.DropDownItems;
	}

	internal static class ToolStripMenuItemHasDropDownItems
	{
		internal static bool Invoke(ToolStripMenuItem m) => m.HasDropDownItems;
	}

	internal static class ToolTipSetToolTip
	{
		/// <summary>
		/// Passing null or an empty string removes the control's tooltip.
		/// </summary>
		internal static void Invoke(ToolTip t, Control c, string text) => t.SetToolTip(c, text);
	}
}
