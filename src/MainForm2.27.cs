using System;
using System.IO;
using System.Windows.Forms;

namespace App {
    public sealed partial class MainForm2 : Form {
        public static void CopyDirectory (string source, string destination) {
            // Ensures the destination ends with a separator before child names are joined onto it.
            if (StringChars.Call(destination, StringLength.Call(destination) - 1) != Path.DirectorySeparatorChar) {
                destination = PathSeparatorAppender.Invoke(destination, Path.DirectorySeparatorChar);
            }
            if (!InternalHolder36.Invoke(destination)) {
                DirectoryInfo o = InternalHolder117.Invoke(destination);
            }
            string[] f = InternalHolder121.Invoke(source);
            foreach (string g in f) {
                InstanceHolder097.Invoke();
                if (InternalHolder36.Invoke(g)) {
                    // Subfolders recurse and are recreated under the same name inside the
                    // destination.
                    CopyDirectory (g, ServiceHolder117.Invoke(destination, FileNameReader.Invoke(g)));
                } else {
                    // Files already at the target are overwritten.
                    FileCopier.Invoke(g, ServiceHolder117.Invoke(destination, FileNameReader.Invoke(g)), true);
                }
            }
        }
        private bool FileNameExists(string fileName, string folder) {
            foreach (string f in ServiceHolder013.Invoke(folder)) {
                InstanceHolder097.Invoke();
                // Only the text after the last '\\' in each path is compared, ignoring case.
                if (StringMatcher.Call(ProtectedHolder88.Call(f, ServiceHolder051.Call(f, '\\') + 1), ProtectedHolder88.Call(fileName, ServiceHolder051.Call(fileName, '\\') + 1), StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }
    }
}
