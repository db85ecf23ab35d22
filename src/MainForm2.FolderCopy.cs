/*
 * Copies the entries listed for a source folder into a destination folder, recursing into entries
 * that are folders, and checks whether a folder holds an entry whose last name segment matches a
 * given path's. Both loops call ApplicationDoEvents once per entry.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace App {
    public sealed partial class MainForm2 : Form {
        public static void CopyDirectory (string source, string destination) {
            // The separator is added only when missing, so each child name can be joined to
            // destination by plain concatenation below.
            if (StringChars.Invoke(destination, StringLength.Invoke(destination) - 1) != Path.DirectorySeparatorChar) {
                destination = StringConcat.Invoke(destination, Path.DirectorySeparatorChar);
            }
            if (!DirectoryExists.Invoke(destination)) {
                DirectoryCreateDirectory.Invoke(destination);
            }
            string[] children = DirectoryGetFiles.Invoke(source);
            foreach (string child in children) {
                ApplicationDoEvents.Invoke();
                // Folder entries recurse into destination plus their name; other entries go to
                // FileCopy under the same joined name.
                if (DirectoryExists.Invoke(child)) {
                    CopyDirectory (child, StringConcat.Invoke(destination, PathGetFileName.Invoke(child)));
                } else {
                    FileCopy.Invoke(child, StringConcat.Invoke(destination, PathGetFileName.Invoke(child)), true);
                }
            }
        }
        private bool FolderNameExists(string path, string folder) {
            foreach (string folderPath in DirectoryGetDirectories.Invoke(folder)) {
                ApplicationDoEvents.Invoke();
                // Only the text after the last backslash is compared, ignoring case, so a path
                // ending in "Docs" matches an entry ending in "docs".
                if (StringEquals.Invoke(StringSubstring.Invoke(folderPath, StringLastIndexOf.Invoke(folderPath, '\\') + 1), StringSubstring.Invoke(path, StringLastIndexOf.Invoke(path, '\\') + 1), StringComparison.OrdinalIgnoreCase)) {
                    return true;
                }
            }
            // Reached when no entry matches, including when folder has no entries.
            return false;
        }
    }
}
