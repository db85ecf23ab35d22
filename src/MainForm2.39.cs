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
            var url = Convert.ToString(contextMenu.Tag);

            var info = new DirectoryInfo(url);

            if ((info.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
            {
                // Keeps the text before the last backslash, so "C:\pics\a.jpg" becomes "C:\pics".
                url = url.Substring(0, url.LastIndexOf("\\"));
            }

            try
            {
                System.Diagnostics.ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = url;
                // The shell opens the path with its associated handler, such as a folder window.
                startInfo.UseShellExecute = true;
                startInfo.WindowStyle = ProcessWindowStyle.Maximized;
                var process = System.Diagnostics.Process.Start(startInfo);

            }
            catch
            {
            }
        }
    }
}
