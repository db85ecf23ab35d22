using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace App
{
    public sealed partial class MainForm2 : Form
    {
        private void OpenContainingFolder(object sender, EventArgs e)
        {
            // The menu's Tag holds the path of the picture or folder it was opened on.
            var path = Convert.ToString(galleryFolderContextMenu.Tag);

            var info = new DirectoryInfo(path);

            if ((info.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
            {
                // Keeps the text before the last backslash, so "C:\pics\a.jpg" becomes "C:\pics".
                path = path.Substring(0, path.LastIndexOf("\\"));
            }

            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = path;
                // The shell opens the path with its associated handler, such as a folder window.
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                System.Diagnostics.Process.Start(startInfo);

            }
            catch
            {
            }
        }
    }
}
