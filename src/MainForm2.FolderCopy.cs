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
                InternalHolder117.Invoke(destination);
            }
            string[] children = InternalHolder121.Invoke(source);
            foreach (string child in children) {
                InstanceHolder097.Invoke();
                if (InternalHolder36.Invoke(child)) {
                    // Subfolders recurse and are recreated under the same name inside the
                    // destination.
                    CopyDirectory (child, ServiceHolder117.Invoke(destination, FileNameReader.Invoke(child)));
                } else {
                    // Files already at the target are overwritten.
                    FileCopier.Invoke(child, ServiceHolder117.Invoke(destination, FileNameReader.Invoke(child)), true);
                }
            }
        }
        private bool FolderNameExists(string path, string folder) {
            foreach (string folderPath in ServiceHolder013.Invoke(folder)) {
                InstanceHolder097.Invoke();
                // Only the text after the last '\\' in each path is compared, ignoring case.
                if (StringMatcher.Call(ProtectedHolder88.Call(folderPath, ServiceHolder051.Call(folderPath, '\\') + 1), ProtectedHolder88.Call(path, ServiceHolder051.Call(path, '\\') + 1), StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            return false;
        }
    }
}
