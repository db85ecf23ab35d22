/*
 * Keeps a catalog of picture folders and titled files in static lists, so stored paths survive a
 * change of drive letter, along with helpers for string encryption, image loading, overlay
 * placement and date parsing. ScanDrives records each ready drive and, when present, replaces its
 * volume label with the text of a hidden label file at the drive root; GetDriveLabel writes that
 * file as a new GUID when a drive has none. LoadLibraryFolders and LoadExcludedFolders read
 * pipe-separated lines from settings, and LoadData and LoadTitles read records from files under
 * Application.StartupPath; each loader then rebases stored paths onto the current drive with the
 * saved label, or else onto the same root. Availability comes from the matched drive and is only
 * cleared afterwards, by existence checks and, for data and titles, a library-folder prefix
 * filter, so any match needs ScanDrives to run first and LoadLibraryFolders to run before the two
 * record loaders.
 */
namespace App {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using Properties = PictureBrowser.Properties;
    
    /// <summary>
    /// All members are static, so the lists are process-wide state shared by every caller. Each
    /// load method clears and refills its own list but reads DriveEntries and LibraryFolders as
    /// they were left. The loaders call Application.DoEvents inside their loops, so the UI keeps
    /// handling messages, and can re-enter this code, while they run.
    /// </summary>
    public sealed class CatalogScanner {
        
        // FIELDS
        public const int ItemLimit = 434;
        
        public const int MaxFileSize = 50000;
        
        public static bool EnableScanning = true;
        
        public static int ScanProgress = 0;
        
        /// <summary>
        /// Code holds a full path whose first three characters are the drive root, and Name is the
        /// drive label used to find that drive again. IsAvailable is cleared whenever the location
        /// can't be confirmed.
        /// </summary>
        public struct ScanRecord {
            public string Code;
            public string Name;
            /// <summary>
            /// In LoadData this is the fourth field of a data line; in LoadTitles it is the file
            /// name that must exist under the GraphicsLocation setting.
            /// </summary>
            public string Path;
            /// <summary>
            /// Set by LoadData only when the first field equals one fixed looked-up string;
            /// LoadTitles leaves it false.
            /// </summary>
            public bool IsPrimary;
            public int Position;
            public int Size;
            public bool IsAvailable;
        }
        
        public struct LabelPair {
            public string Key;
            public string Value;
        }
        
        /// <summary>
        /// A value type, so list elements are updated by copying one out, changing the copy and
        /// storing it back at the same index; a field of a List element can't be assigned in place.
        /// Code is a drive root such as C:\ (from DriveInfo.Name) or a full path, and Name is a
        /// volume label or label-file text.
        /// </summary>
        public struct DriveEntry {
            public string Code;
            public string Name;
            public bool IsAvailable;
        }
        
        public const float Price = 14.99f;
        
        public const string EncryptionPassphrase = "YOUR_ENCRYPTION_PASSPHRASE";
        
        public const string DataFileName = "data.scanner";
        
        public const string FavoritesFileName = "favorites.scanner";
        
        public const string TagsFileName = "tags.scanner";
        
        public const string TitlesFileName = "titles.txt";
        
        public const string DriveLabelFileName = "drv_label.ini";
        
        public const string PasswordSalt = "YOUR_PASSWORD_SALT";
        
        public const string SkipGalleryMarker = "<SKIP_GAL>";
        
        /// <summary>
        /// Ordinal, case-insensitive matching is used for labels, drive roots and path prefixes, so
        /// C:\Pics and c:\pics compare equal.
        /// </summary>
        private const StringComparison IgnoreCase = StringComparison.OrdinalIgnoreCase;
        
        /// <summary>
        /// Shared by Encrypt and Decrypt; together with the passphrase it fixes the key and IV, so
        /// changing it makes text encrypted earlier unreadable.
        /// </summary>
        public static byte[] SaltBytes = Encoding.ASCII.GetBytes(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29242));
        
        /// <summary>
        /// Assigned outside this code; ScanDrives spins on Application.DoEvents until it is
        /// non-null.
        /// </summary>
        public static DriveInfo[] Drives = null;
        
        /// <summary>
        /// One entry per ready drive found by ScanDrives, plus any root that GetDriveLabel adds.
        /// ScanDrives doesn't clear it, so a second call appends the drives again.
        /// </summary>
        public static List<DriveEntry> DriveEntries = new List<DriveEntry>();
        
        /// <summary>
        /// Rebuilt by LoadLibraryFolders; LoadData and LoadTitles use its paths as the allowed
        /// prefixes.
        /// </summary>
        public static List<DriveEntry> LibraryFolders = new List<DriveEntry>();
        
        public static List<DriveEntry> ExcludedFolders = new List<DriveEntry>();
        
        /// <summary>
        /// Rebuilt by LoadData from the data file.
        /// </summary>
        public static List<ScanRecord> ScanRecords = new List<ScanRecord>();
        
        /// <summary>
        /// Rebuilt by LoadTitles from the titles file.
        /// </summary>
        public static List<ScanRecord> TitleRecords = new List<ScanRecord>();
        
        /// <summary>
        /// Filled from the DelSysTags setting by the first LoadTitles call that finds it empty,
        /// then kept; titles whose file name appears here are left out of TitleRecords.
        /// </summary>
        public static List<string> ExcludedNames = new List<string>();
        
        public static string[] SupportedExtensions = new string[] {
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29285),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29306),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29323),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29346),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29377),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29398),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29413),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29432),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29457),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29486),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29501),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29520),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29561),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29598),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29631),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29664),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29693),
                ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29718)};
        
        /// <summary>
        /// Set at the start of LoadData, even when the data file is missing or unreadable, so it
        /// means a load was attempted, not that records exist.
        /// </summary>
        public static bool IsDataLoaded = false;
        
        /// <summary>
        /// Like IsDataLoaded, set on entry to LoadTitles whether or not the titles file exists.
        /// </summary>
        public static bool IsTitlesLoaded = false;
        
        // METHODS
        public static string Encrypt(string plainText) {
            // Null or empty input gives an empty string, and so does any failure inside the try,
            // so callers can't tell the two apart from the result.
            if (IsEmpty(plainText)) {
                return "";
            }
            
            string result = "";
            RijndaelManaged aes = null;
            try {
                // Key and IV are drawn from one PBKDF2 byte stream: the key takes the first
                // KeySize/8 bytes (32 with RijndaelManaged's default 256-bit key) and the IV the
                // next BlockSize/8 (16). Decrypt draws them in the same order; swapping the two
                // calls in either method breaks the round trip.
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29152), SaltBytes);
                aes = new RijndaelManaged();
                aes.Key = key.GetBytes(aes.KeySize / 8);
                aes.IV = key.GetBytes(aes.BlockSize / 8);
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                using (MemoryStream memory = new MemoryStream()) {
                    using (CryptoStream crypto = new CryptoStream(memory, encryptor, CryptoStreamMode.Write)) {
                        using (StreamWriter writer = new StreamWriter(crypto)) {
                            writer.Write(plainText);
                        }
                    }
                    // ToArray runs after the writer and CryptoStream are disposed, because
                    // disposing writes the final padded block. MemoryStream.ToArray still works
                    // after the crypto stream has closed the memory stream.
                    result = Convert.ToBase64String(memory.ToArray());
                }
            }
            catch  {
            }
            finally {
                if ((aes != null)) {
                    // Clear wipes the key and IV held by the algorithm object whether or not
                    // encryption succeeded.
                    aes.Clear();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Reverses Encrypt, turning Base64 text back into plain text. Null or empty input, text
        /// that isn't valid Base64 and a failed decryption all return an empty string, so an empty
        /// plain text and an error look the same.
        /// </summary>
        public static string Decrypt(string cipherText) {
            if (IsEmpty(cipherText)) {
                return "";
            }
            
            string result = "";
            RijndaelManaged aes = null;
            try {
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29152), SaltBytes);
                aes = new RijndaelManaged();
                aes.Key = key.GetBytes(aes.KeySize / 8);
                aes.IV = key.GetBytes(aes.BlockSize / 8);
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                // FromBase64String throws FormatException on malformed text; the catch turns that
                // into the empty result.
                byte[] bytes = Convert.FromBase64String(cipherText);
                using (MemoryStream memory = new MemoryStream(bytes)) {
                    using (CryptoStream crypto = new CryptoStream(memory, decryptor, CryptoStreamMode.Read)) {
                        using (StreamReader reader = new StreamReader(crypto)) {
                            result = reader.ReadToEnd();
                        }
                    }
                }
            }
            catch  {
            }
            finally {
                if ((aes != null)) {
                    aes.Clear();
                }
            }
            return result;
        }
        
        /// <summary>
        /// Blocks until Drives is assigned, while still pumping messages, and then adds one entry
        /// per drive that reports IsReady. Drives that aren't ready are skipped entirely.
        /// </summary>
        public static void ScanDrives() {
            while ((Drives == null)) {
                Application.DoEvents();
            }
            foreach (DriveInfo drive in Drives) {
                Application.DoEvents();
                if (drive.IsReady) {
                    DriveEntry entry = default(DriveEntry);
                    entry.Code = drive.Name;
                    entry.Name = drive.VolumeLabel;
                    entry.IsAvailable = true;
                    DriveEntries.Add(entry);
                }
            }
            // Second pass: if the drive root holds the label file, its whole text replaces the
            // volume label as Name, so the identity written by GetDriveLabel follows the drive to
            // a new letter. A read error keeps the volume label. ReadToEnd keeps any trailing
            // newline, which later label comparisons would then have to match.
            for (int index = 0; index < DriveEntries.Count; index++) {
                DriveEntry entry = DriveEntries[index];
                string labelFile = entry.Code + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29187);
                if (File.Exists(labelFile)) {
                    try {
                        using (StreamReader reader = new StreamReader(labelFile)) {
                            entry.Name = reader.ReadToEnd();
                        }
                    }
                    catch  {
                    }
                }
                // Written back even when unchanged, because entry is a copy.
                DriveEntries[index] = entry;
            }
        }
        
        /// <summary>
        /// Each Favorites line must hold a path and a label separated by '|'. A line without '|'
        /// makes parts[1] throw IndexOutOfRangeException, and any text after a second '|' is
        /// ignored.
        /// </summary>
        public static void LoadLibraryFolders() {
            LibraryFolders.Clear();
            string favorites = Properties.Settings.Default.Favorites;
            // RemoveEmptyEntries drops blank lines, so an empty setting gives no library folders.
            foreach (string line in favorites.Split(new string[] {
                            ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805)}, StringSplitOptions.RemoveEmptyEntries)) {
                string[] parts = line.Split(new char[] {
                                '|'}, StringSplitOptions.None);
                DriveEntry entry = default(DriveEntry);
                entry.Code = parts[0];
                entry.Name = parts[1];
                // Starts unavailable; only a match against a current drive can make it available.
                entry.IsAvailable = false;
                LibraryFolders.Add(entry);
            }
            // A folder with a label is matched by label, and one without by its first three
            // characters; the first matching drive wins. Example: stored E:\Photos with label L,
            // where the drive labelled L is now F:\, becomes F:\Photos. With no match the entry
            // keeps its stored path and stays unavailable. Paths shorter than three characters
            // make Substring throw.
            for (int index = 0; index < LibraryFolders.Count; index++) {
                DriveEntry folder = LibraryFolders[index];
                if (folder.Name != "") {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Name.Equals(folder.Name, IgnoreCase)) {
                            folder.Code = drive.Code + folder.Code.Substring(3);
                            folder.Name = drive.Name;
                            folder.IsAvailable = drive.IsAvailable;
                            LibraryFolders[index] = folder;
                            break;
                        }
                    }
                }
                else {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Code.Equals(folder.Code.Substring(0, 3), IgnoreCase)) {
                            folder.Code = drive.Code + folder.Code.Substring(3);
                            folder.Name = drive.Name;
                            folder.IsAvailable = drive.IsAvailable;
                            LibraryFolders[index] = folder;
                            break;
                        }
                    }
                }
            }
            // This pass only clears IsAvailable for a folder that does not exist now. It never sets
            // it.
            for (int index = 0; index < LibraryFolders.Count; index++) {
                Application.DoEvents();
                if ((Directory.Exists(LibraryFolders[index].Code) == false)) {
                    DriveEntry folder = LibraryFolders[index];
                    folder.IsAvailable = false;
                    LibraryFolders[index] = folder;
                }
            }
        }
        
        /// <summary>
        /// Follows the same rules as LoadLibraryFolders. IsAvailable is not set while parsing, so an excluded folder that
        /// matches no drive stays false.
        /// </summary>
        public static void LoadExcludedFolders() {
            ExcludedFolders.Clear();
            string exceptions = Properties.Settings.Default.Exceptions;
            foreach (string line in exceptions.Split(new string[] {
                            ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805)}, StringSplitOptions.RemoveEmptyEntries)) {
                string[] parts = line.Split(new char[] {
                                '|'}, StringSplitOptions.None);
                DriveEntry entry = default(DriveEntry);
                entry.Code = parts[0];
                entry.Name = parts[1];
                ExcludedFolders.Add(entry);
            }
            for (int index = 0; index < ExcludedFolders.Count; index++) {
                DriveEntry excluded = ExcludedFolders[index];
                if (excluded.Name != "") {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Name.Equals(excluded.Name, IgnoreCase)) {
                            excluded.Code = drive.Code + excluded.Code.Substring(3);
                            excluded.Name = drive.Name;
                            excluded.IsAvailable = drive.IsAvailable;
                            ExcludedFolders[index] = excluded;
                            break;
                        }
                    }
                }
                else {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Code.Equals(excluded.Code.Substring(0, 3), IgnoreCase)) {
                            excluded.Code = drive.Code + excluded.Code.Substring(3);
                            excluded.Name = drive.Name;
                            excluded.IsAvailable = drive.IsAvailable;
                            ExcludedFolders[index] = excluded;
                            break;
                        }
                    }
                }
            }
            for (int index = 0; index < ExcludedFolders.Count; index++) {
                Application.DoEvents();
                if ((Directory.Exists(ExcludedFolders[index].Code) == false)) {
                    DriveEntry excluded = ExcludedFolders[index];
                    excluded.IsAvailable = false;
                    ExcludedFolders[index] = excluded;
                }
            }
        }
        
        /// <summary>
        /// Rebuilds ScanRecords from the data file, then runs three passes: rebase onto current
        /// drives, clear availability for paths that aren't existing folders, and clear it for
        /// records outside every library folder.
        /// </summary>
        public static void LoadData() {
            IsDataLoaded = true;
            ScanRecords.Clear();
            string dataPath = Application.StartupPath + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21750);
            if ((File.Exists(dataPath) == false)) {
                return;
            }
            // A failed read leaves content empty, which yields no records rather than an error.
            string content = "";
            try {
                using (StreamReader reader = new StreamReader(dataPath)) {
                    content = reader.ReadToEnd();
                }
            }
            catch  {
            }
            string separator = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807);
            string[] lines = content.Split(new string[] {
                            ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805)}, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < lines.Length; index++) {
                Application.DoEvents();
                // A line must split into exactly four fields: flag, label, path and a value kept
                // in Path. The label may be empty, which selects root matching below, but the
                // other three may not; any other line is dropped without notice.
                if (lines[index].Contains(separator)) {
                    ScanRecord record = default(ScanRecord);
                    string[] parts = lines[index].Split(new string[] {
                                separator}, StringSplitOptions.None);
                    if ((parts.Length == 4)) {
                        if ((IsEmpty(parts[0]) == false)) {
                            if ((IsEmpty(parts[2]) == false)) {
                                if ((IsEmpty(parts[3]) == false)) {
                                    record.IsPrimary = parts[0] == ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29214);
                                    record.Name = parts[1];
                                    record.Code = parts[2];
                                    record.Path = parts[3];
                                    ScanRecords.Add(record);
                                }
                            }
                        }
                    }
                }
            }
            // Same rebasing as in LoadLibraryFolders. A record matching no drive keeps its stored
            // path with IsAvailable false.
            for (int index = 0; index < ScanRecords.Count; index++) {
                Application.DoEvents();
                ScanRecord record = ScanRecords[index];
                if (record.Name != "") {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Name.Equals(record.Name, IgnoreCase)) {
                            record.Code = drive.Code + record.Code.Substring(3);
                            record.Name = drive.Name;
                            record.IsAvailable = drive.IsAvailable;
                            ScanRecords[index] = record;
                            break;
                        }
                    }
                }
                else {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Code.Equals(record.Code.Substring(0, 3), IgnoreCase)) {
                            record.Code = drive.Code + record.Code.Substring(3);
                            record.Name = drive.Name;
                            record.IsAvailable = drive.IsAvailable;
                            ScanRecords[index] = record;
                            break;
                        }
                    }
                }
            }
            // Code is tested as a directory, so a record whose path names a file is marked
            // unavailable.
            for (int index = 0; index < ScanRecords.Count; index++) {
                Application.DoEvents();
                if ((Directory.Exists(ScanRecords[index].Code) == false)) {
                    ScanRecord record = ScanRecords[index];
                    record.IsAvailable = false;
                    ScanRecords[index] = record;
                }
            }
            // A record keeps IsAvailable only if its path starts with some library folder's path. The break
            // skips the last-index test once a library folder matches. With no library folders the inner
            // loop never runs and IsAvailable is left as it was.
            for (int index = 0; index < ScanRecords.Count; index++) {
                Application.DoEvents();
                for (int folderIndex = 0; folderIndex < LibraryFolders.Count; folderIndex++) {
                    // The prefix test is on raw strings, so a library folder D:\Pics also admits
                    // D:\Pictures\a.
                    if (ScanRecords[index].Code.StartsWith(LibraryFolders[folderIndex].Code, IgnoreCase)) {
                        break;
                    }
                    if ((folderIndex == (LibraryFolders.Count - 1))) {
                        ScanRecord record = ScanRecords[index];
                        record.IsAvailable = false;
                        ScanRecords[index] = record;
                    }
                }
            }
        }
        
        /// <summary>
        /// Works like LoadData, but each line has three fields: path, label and a file name. The
        /// file name must exist under the GraphicsLocation setting and must not be in
        /// ExcludedNames. Lines failing any test are dropped before rebasing.
        /// </summary>
        public static void LoadTitles() {
            IsTitlesLoaded = true;
            TitleRecords.Clear();
            string titlesPath = Application.StartupPath + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21899);
            if ((File.Exists(titlesPath) == false)) {
                return;
            }
            string separator = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1807);
            // Filled only while the list is empty, so later changes to DelSysTags have no effect
            // once it holds names.
            if ((ExcludedNames.Count == 0)) {
                ExcludedNames.AddRange(Properties.Settings.Default.DelSysTags.Split(new string[] {
                                separator}, StringSplitOptions.RemoveEmptyEntries));
            }
            string content = "";
            try {
                using (StreamReader reader = new StreamReader(titlesPath)) {
                    content = reader.ReadToEnd();
                }
            }
            catch  {
            }
            string[] lines = content.Split(new string[] {
                            ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(21805)}, StringSplitOptions.RemoveEmptyEntries);
            for (int index = 0; index < lines.Length; index++) {
                Application.DoEvents();
                if (lines[index].Contains(separator)) {
                    ScanRecord record = default(ScanRecord);
                    string[] parts = lines[index].Split(new string[] {
                                separator}, StringSplitOptions.None);
                    if ((parts.Length == 3)) {
                        if ((IsEmpty(parts[0]) == false)) {
                            if ((IsEmpty(parts[2]) == false)) {
                                // The existence check uses the stored file name before any
                                // rebasing. The path is GraphicsLocation, then a looked-up string,
                                // then the name.
                                if (File.Exists(Properties.Settings.Default.GraphicsLocation + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(1586) + parts[2])) {
                                    record.Code = parts[0];
                                    record.Name = parts[1];
                                    record.Path = parts[2];
                                    // List.Contains uses ordinal, case-sensitive string equality,
                                    // so exclusion needs the exact name.
                                    if ((ExcludedNames.Contains(parts[2]) == false)) {
                                        TitleRecords.Add(record);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            for (int index = 0; index < TitleRecords.Count; index++) {
                Application.DoEvents();
                ScanRecord record = TitleRecords[index];
                if (record.Name != "") {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Name.Equals(record.Name, IgnoreCase)) {
                            record.Code = drive.Code + record.Code.Substring(3);
                            record.Name = drive.Name;
                            record.IsAvailable = drive.IsAvailable;
                            TitleRecords[index] = record;
                            break;
                        }
                    }
                }
                else {
                    foreach (DriveEntry drive in DriveEntries) {
                        if (drive.Code.Equals(record.Code.Substring(0, 3), IgnoreCase)) {
                            record.Code = drive.Code + record.Code.Substring(3);
                            record.Name = drive.Name;
                            record.IsAvailable = drive.IsAvailable;
                            TitleRecords[index] = record;
                            break;
                        }
                    }
                }
            }
            // Unlike in LoadData, a title's path may name a file or a folder, and each kind is
            // checked for existence in its own way.
            for (int index = 0; index < TitleRecords.Count; index++) {
                Application.DoEvents();
                DirectoryInfo info = new DirectoryInfo(TitleRecords[index].Code);
                // A path whose attributes include Directory is tested as a folder. Any other
                // attribute value is tested with File.Exists.
                if (((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)) {
                    if ((Directory.Exists(TitleRecords[index].Code) == false)) {
                        ScanRecord record = TitleRecords[index];
                        record.IsAvailable = false;
                        TitleRecords[index] = record;
                    }
                }
                else {
                    if ((File.Exists(TitleRecords[index].Code) == false)) {
                        ScanRecord record = TitleRecords[index];
                        record.IsAvailable = false;
                        TitleRecords[index] = record;
                    }
                }
            }
            // Same library-folder filter as in LoadData.
            for (int index = 0; index < TitleRecords.Count; index++) {
                Application.DoEvents();
                for (int folderIndex = 0; folderIndex < LibraryFolders.Count; folderIndex++) {
                    if (TitleRecords[index].Code.StartsWith(LibraryFolders[folderIndex].Code, IgnoreCase)) {
                        break;
                    }
                    if ((folderIndex == (LibraryFolders.Count - 1))) {
                        ScanRecord record = TitleRecords[index];
                        record.IsAvailable = false;
                        TitleRecords[index] = record;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns the identifying label for the drive of path and creates one when the drive has
        /// none. path needs at least three characters, the first three being the root. An existing
        /// label file is returned as read, or as an empty string if reading fails.
        /// </summary>
        public static string GetDriveLabel(string path) {
            string root = path.Substring(0, 3);
            string labelFile = root + ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29187);
            string label = "";
            if (File.Exists(labelFile)) {
                try {
                    using (StreamReader reader = new StreamReader(labelFile)) {
                        label = reader.ReadToEnd();
                    }
                }
                catch  {
                }
                return label;
            }
            // With no label file yet, the code creates it, marks it hidden and writes a fresh
            // GUID, so the drive can be found again later even under another letter.
            // FileMode.OpenOrCreate creates the file before anything is written.
            try {
                FileStream stream = new FileStream(labelFile, FileMode.OpenOrCreate, FileAccess.Write);
                File.SetAttributes(labelFile, File.GetAttributes(labelFile) | FileAttributes.Hidden);
                if (stream.CanWrite) {
                    label = Guid.NewGuid().ToString();
                    StreamWriter writer = new StreamWriter(stream);
                    StringBuilder builder = new StringBuilder();
                    builder.Append(label);
                    writer.Write(builder);
                    writer.Flush();
                    stream.Close();
                    // Records the new label in DriveEntries by updating the entry for this root
                    // or, when the last index is reached without a match, appending one. With
                    // DriveEntries empty the loop body never runs, so nothing is recorded.
                    for (int index = 0; index < DriveEntries.Count; index++) {
                        if (DriveEntries[index].Code.Equals(path.Substring(0, 3), IgnoreCase)) {
                            DriveEntry entry = DriveEntries[index];
                            entry.Name = label;
                            DriveEntries[index] = entry;
                            break;
                        }
                        if ((index == (DriveEntries.Count - 1))) {
                            DriveEntry entry = default(DriveEntry);
                            entry.Code = path.Substring(0, 3);
                            entry.Name = label;
                            entry.IsAvailable = true;
                            DriveEntries.Add(entry);
                            break;
                        }
                    }
                }
                else {
                    // When the stream isn't writable, the code falls back to the label already
                    // held for this root, or an empty string if the root isn't listed.
                    foreach (DriveEntry drive in DriveEntries) {
                        if (root.Equals(drive.Code, IgnoreCase)) {
                            label = drive.Name;
                            break;
                        }
                    }
                }
            }
            catch  {
                // Any exception, such as being denied write access at the root, takes the same
                // fallback to the known label or an empty string.
                foreach (DriveEntry drive in DriveEntries) {
                    if (root.Equals(drive.Code, IgnoreCase)) {
                        label = drive.Name;
                        break;
                    }
                }
            }
            return label;
        }
        
        /// <summary>
        /// Drops everything up to the last backslash, then everything from the last occurrence of a
        /// looked-up string. A path with no backslash is used whole, since -1 + 1 is 0. If the
        /// looked-up string isn't in the remaining name, LastIndexOf gives -1 and Substring throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string GetFileStem(string path) {
            path = path.Substring(path.LastIndexOf('\\') + 1);
            path = path.Substring(0, path.LastIndexOf(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(2804)));
            return path;
        }
        
        /// <summary>
        /// Returns true with image set, or false with image null for an empty path, a missing file
        /// or any load failure. The file is read fully into memory and closed before decoding, so
        /// the file itself isn't held open while the image lives.
        /// </summary>
        public static bool TryLoadImage(out Image image, string path) {
            image = null;
            if ((IsEmpty(path) || (File.Exists(path) == false))) {
                return false;
            }
            try {
                FileStream file = new FileStream(path, FileMode.Open, FileAccess.Read);
                byte[] buffer = new byte[file.Length];
                file.Read(buffer, 0, ((int)(file.Length)));
                file.Close();
                // The memory stream is left open: the image reads from it for its whole life.
                MemoryStream memory = new MemoryStream(buffer);
                image = Image.FromStream(memory);
                // Callers can recover the file an image came from through Tag.
                image.Tag = path;
                if ((image != null)) {
                    return true;
                }
            }
            catch  {
            }
            return false;
        }
        
        /// <summary>
        /// Estimates the size of the image as drawn in pictureBox, using the scale factors chosen
        /// by mode, and places control at the lower-right corner of that area, kept inside the box.
        /// </summary>
        public static void AlignToImageBottomRight(PictureBox pictureBox, Control control, byte mode) {
            if ((pictureBox.Image == null)) {
                return;
            }
            float widthFactor = 0F;
            float heightFactor = 0F;
            switch (mode) {
                case 1:
                    widthFactor = 0.75F;
                    heightFactor = 0.7F;
                    break;
                case 2:
                    widthFactor = 0.75F;
                    heightFactor = 0.75F;
                    break;
                case 3:
                    widthFactor = 0.65F;
                    heightFactor = 0.75F;
                    break;
                default:
                    widthFactor = 0.65F;
                    heightFactor = 0.65F;
                    break;
            }
            float imageRatio = ((float)pictureBox.Image.Width) / ((float)pictureBox.Image.Height);
            float boxRatio = pictureBox.Width / (pictureBox.Height * 1.45F);
            // The box width cancels out, so imageWidth is imageRatio * Height * 1.45 *
            // widthFactor. Example with an 800x600 box, a 1600x1200 image and the default mode:
            // 1.333 * 870 * 0.65 gives about 754.
            float imageWidth = imageRatio * pictureBox.Width / boxRatio * widthFactor;
            // The right edge of a centred area of that width, minus the control: with a
            // 100-pixel-wide control, 800 - (800 - 754) / 2 - 100 = 677.
            int left = ((int)(pictureBox.Width - (pictureBox.Width - imageWidth) / 2F - control.Width));
            // left exceeds Width - control.Width only when the estimate is wider than the box; the
            // control is then pinned one pixel inside the right edge.
            if ((left > (pictureBox.Width - control.Width))) {
                control.Left = pictureBox.Width - control.Width - 1;
            }
            else {
                control.Left = left;
            }
            float inverseRatio = ((float)pictureBox.Image.Height) / ((float)pictureBox.Image.Width);
            float inverseBoxRatio = pictureBox.Height / (pictureBox.Width * 1.45F);
            // Likewise the height reduces to inverseRatio * Width * 1.45 * heightFactor, which is
            // 0.75 * 1160 * 0.65 = 565.5 in the example. With a 50-pixel-high control, top is
            // (int)(600 - 17.25 - 50) = 532.
            float imageHeight = inverseRatio * pictureBox.Height / inverseBoxRatio * heightFactor;
            int top = ((int)(pictureBox.Height - (pictureBox.Height - imageHeight) / 2F - control.Height));
            if ((top > (pictureBox.Height - control.Height))) {
                control.Top = pictureBox.Height - control.Height - 1;
            }
            else {
                control.Top = top;
            }
        }
        
        /// <summary>
        /// Places control at the upper-left corner of the estimated area, clamped at 0. Here mode 2
        /// uses 0.65 for both factors, unlike AlignToImageBottomRight, so for that mode the two methods
        /// measure different areas.
        /// </summary>
        public static void AlignToImageTopLeft(PictureBox pictureBox, Control control, byte mode) {
            if ((pictureBox.Image == null)) {
                return;
            }
            float widthFactor = 0F;
            float heightFactor = 0F;
            switch (mode) {
                case 1:
                    widthFactor = 0.75F;
                    heightFactor = 0.7F;
                    break;
                case 2:
                    widthFactor = 0.65F;
                    heightFactor = 0.65F;
                    break;
                case 3:
                    widthFactor = 0.65F;
                    heightFactor = 0.75F;
                    break;
                default:
                    widthFactor = 0.65F;
                    heightFactor = 0.65F;
                    break;
            }
            float imageRatio = ((float)pictureBox.Image.Width) / ((float)pictureBox.Image.Height);
            float boxRatio = pictureBox.Width / (pictureBox.Height * 1.45F);
            float imageWidth = imageRatio * pictureBox.Width / boxRatio * widthFactor;
            // With the numbers from AlignToImageBottomRight, left is (800 - 754) / 2 = 23 and top is
            // (600 - 565.5) / 2, truncated to 17.
            int left = ((int)((pictureBox.Width - imageWidth) / 2F));
            // left goes negative only when the estimate is wider than the box, and the control is
            // then placed at the box's left edge.
            if ((left < 0)) {
                left = 0;
            }
            control.Left = left;
            float inverseRatio = ((float)pictureBox.Image.Height) / ((float)pictureBox.Image.Width);
            float inverseBoxRatio = pictureBox.Height / (pictureBox.Width * 1.45F);
            float imageHeight = inverseRatio * pictureBox.Height / inverseBoxRatio * heightFactor;
            int top = ((int)((pictureBox.Height - imageHeight) / 2F));
            if ((top < 0)) {
                top = 0;
            }
            control.Top = top;
        }
        
        /// <summary>
        /// First tries DateTime.Parse under the current culture, then one exact looked-up format,
        /// where a null provider also means the current culture. Null or unparsable text returns
        /// false. ParseDate makes the same two attempts.
        /// </summary>
        public static bool IsValidDate(string text) {
            try {
                DateTime.Parse(text);
                return true;
            }
            catch  {
                try {
                    DateTime.ParseExact(text, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29221), null);
                    return true;
                }
                catch  {
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Returns DateTime.MinValue when both attempts fail, so MinValue doubles as the failure
        /// value; IsValidDate tells a real MinValue apart.
        /// </summary>
        public static DateTime ParseDate(string text) {
            try {
                DateTime result = DateTime.Parse(text);
                return result;
            }
            catch  {
                try {
                    DateTime exact = DateTime.ParseExact(text, ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(29221), null);
                    return exact;
                }
                catch  {
                    return DateTime.MinValue;
                }
            }
        }
        
        /// <summary>
        /// Only null and the zero-length string count as empty; a string of spaces does not.
        /// </summary>
        public static bool IsEmpty(string text) {
            if (((text == null) 
                        || (text == ""))) {
                return true;
            }
            return false;
        }
    }
}
