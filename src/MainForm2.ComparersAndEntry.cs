/*
 * Context-menu handlers on the main form act on the path stored in galleryFolderContextMenu.Tag.
 * They select the matching tile, start an external process with the path, or pass it to a
 * PageLoader. Each handler does nothing unless the Tag holds a string. Three nested comparers sort
 * plain strings, label pairs and image entries with the Windows shell's logical order, in which
 * digit runs compare by value, so "img2" sorts before "img10".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Runtime.InteropServices;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Scans the right panel for the first visible control whose Tag matches the menu path,
        /// ignoring case. It selects that tile, navigates to it and stops. Hidden controls are
        /// skipped. If nothing matches, nothing happens.
        /// </summary>
        private void FindAndSelectPage(object sender, EventArgs e)
        {
            if (galleryFolderContextMenu.Tag is string)
            {
                int i = 0;
                while (i < rightPanel.Controls.Count)
                {
                    // Pumps the message loop on every pass so the UI keeps responding while a
                    // large panel is scanned.
                    Application.DoEvents();
                    if (rightPanel.Controls[i].Visible)
                    {
                        if (string.Equals(Convert.ToString(rightPanel.Controls[i].Tag), Convert.ToString(galleryFolderContextMenu.Tag), StringComparison.OrdinalIgnoreCase))
                        {
                            // The cast assumes any matching control is an EntryControl. Any other
                            // control type with an equal Tag throws here.
                            SelectGalleryFolderTile((EntryControl)rightPanel.Controls[i]);
                            HandleNavigate((EntryControl)rightPanel.Controls[i], null);
                            return;
                        }
                    }
                    i++;
                }
            }
        }

        private void RevealInFolder(object sender, EventArgs e)
        {
            if (galleryFolderContextMenu.Tag is string)
            {
                try
                {
                    // Starts a process whose file name and arguments come from the resource
                    // lookup, with the menu path appended to the argument string.
                    Process.Start(ResourceLookup.GetString(27193), ResourceLookup.GetString(27218) + Convert.ToString(galleryFolderContextMenu.Tag));
                }
                catch
                {
                    // Any failure to start the process is reported in a message box instead of
                    // being rethrown.
                    MessageBox.Show(ResourceLookup.GetString(27273));
                }
            }
        }

        private void ResetSplitter(object sender, EventArgs e)
        {
            // Re-runs the splitter-moved handler with null event args, so the layout code runs as
            // if the user had dragged the splitter.
            OnSplitterMoved(splitContainer, null);
        }

        private void SendPictureByMail(object sender, EventArgs e)
        {
            if (galleryFolderContextMenu.Tag is string)
            {
                PageLoader mail = new PageLoader();
                string path = Convert.ToString(galleryFolderContextMenu.Tag);
                mail.SetSource(path);
                // Builds the title from the text after the last looked-up separator. If the
                // separator is absent, LastIndexOf gives -1, so the whole path is used.
                int result = mail.ShowPages(ResourceLookup.GetString(27398) + path.Substring(path.LastIndexOf(ResourceLookup.GetString(1586)) + 1), "");
                // Any result above 1 is treated as an error and reported in the status bar.
                if (result > 1)
                {
                    SetStatusMessage(ResourceLookup.GetString(27419), errorIcon);
                }
            }
        }

        public sealed class PathComparer : System.Collections.Generic.IComparer<string>
        {
            [System.Runtime.InteropServices.DllImport(@"shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public static extern int StrCmpLogicalW(String x, String y);


            public int Compare(string x, string y)
            {
                return StrCmpLogicalW(x, y);
            }
        }

        public sealed class NaturalItemComparer : System.Collections.Generic.IComparer<CatalogScanner.LabelPair>
        {
            [System.Runtime.InteropServices.DllImport(@"shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public static extern int StrCmpLogicalW(String x, String y);


            public int Compare(CatalogScanner.LabelPair x, CatalogScanner.LabelPair y)
            {
                return StrCmpLogicalW(x.Value, y.Value);
            }
        }

        private sealed class EntryComparer : System.Collections.Generic.IComparer<ImageEntry>
        {
            [System.Runtime.InteropServices.DllImport(@"shlwapi.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
            public static extern int StrCmpLogicalW(String x, String y);

            /// <summary>
            /// Appends the same looked-up suffix to both names before the logical comparison.
            /// </summary>
            public int Compare(ImageEntry x, ImageEntry y)
            {
                return StrCmpLogicalW(x.Name + ResourceLookup.GetString(27496), y.Name + ResourceLookup.GetString(27496));
            }
        }

        internal struct ImageEntry
        {
            public string Name;
            public int FirstIndex;
            public int LastIndex;
        }
       
    }
}
