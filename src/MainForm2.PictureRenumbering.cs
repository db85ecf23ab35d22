/*
 * Renames the pictures of one gallery folder in two passes: first to a time-stamped name, then to
 * a numbered "Sample" name. The new order is either natural sort order or the first page followed
 * by the last eight. The folder comes from the Tag of the gallery folder context menu, and its
 * pages are the filePaths range given by a folder entry's FirstIndex and LastIndex. After
 * renaming, that filePaths range and the Code of matching CatalogScanner.TitleRecords are
 * rewritten to the new paths, and the right panel is reloaded if it was showing the folder. A
 * second handler sets the gallery add and remove check marks of the title context menu from an
 * overlay on a left panel control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
namespace App {
    public sealed partial class MainForm2:Form {
        /// <summary>
        /// Does nothing unless the context menu Tag holds a string. isRenumbering is set for the
        /// run and cleared on each exit inside the try. Any exception is caught, the flag is reset
        /// and a failure message is shown, but files already moved keep whatever name they had
        /// reached.
        /// </summary>
        public void RenumberFolderPictures(bool moveLastToFront) {
            if(galleryFolderContextMenu.Tag is string) {
                try {
                    string folder = galleryFolderContextMenu.Tag as string;
                    ImageEntry entry=default;
                    var pairs=new List<CatalogScanner.LabelPair>();
                    bool isShown = false;
                    int number = 0;
                    isRenumbering = true;
                    SetStatusMessage("",busyIcon);
                    DirectoryInfo info = new DirectoryInfo(folder);
                    // A path without the Directory attribute (a picture) is cut back to before the
                    // last backslash; a folder keeps its path whatever other attributes it has.
                    if((info.Attributes&FileAttributes.Directory)!=FileAttributes.Directory) {
                        folder = folder.Substring(0,folder.LastIndexOf('\\'));
                    }
                    // Only the first right panel control whose Tag begins with the folder is
                    // examined, and isShown is set only when that control carries the overlay.
                    // DoEvents in this and the later loops keeps the form responsive.
                    for(int index = 0; index<rightPanel.Controls.Count; index++) {
                        Application.DoEvents();
                        if(rightPanel.Controls[index].Tag!=null && (rightPanel.Controls[index].Tag as string).StartsWith(folder,StringComparison.OrdinalIgnoreCase)) {
                            if(!((EntryControl)rightPanel.Controls[index]).HasOverlay(ResourceLookup.GetString(7460)))
                                break;
                            isShown=true;
                            break;
                        }
                    }
                    // If galleryFolderEntries has no entry for the folder, the repeated entries of
                    // its relative path in entries2 are searched. A blank name after both lookups
                    // ends the run with a message.
                    entry=FindEntry(ref galleryFolderEntries,folder);
                    List<ImageEntry> repeated;
                    if(IsBlankPath(entry.Name)) {
                        FindRepeatedEntries(out repeated,FindEntry(ref entries2,GetRelativePath(folder)));
                        entry=FindEntry(ref repeated,folder);
                        if(IsBlankPath(entry.Name)) {
                            isRenumbering=false;
                            SetStatusMessage("No images to display in this directory. Try another directory.",new PictureBox());
                            return;
                        }
                    }
                    // Collects the folder's paths from filePaths[FirstIndex..LastIndex] as pair
                    // keys, stopping at the end of the list, so pairs lines up one to one with the
                    // pages written back later.
                    for(int page = entry.FirstIndex; page<=entry.LastIndex; page++) {
                        Application.DoEvents();
                        if(page>=filePaths.Count) {
                            break;
                        }
                        CatalogScanner.LabelPair pair=default;
                        pair.Key=filePaths[page];
                        pair.Value="";
                        pairs.Add(pair);
                    }
                    // Fewer than three pages, or fewer than ten when eight are moved to the front,
                    // returns before any file is renamed.
                    if(pairs.Count<(moveLastToFront?10:3)) {
                        isRenumbering=false;
                        SetStatusMessage("",new PictureBox());
                        return;
                    }
                    // First pass: each file is moved within its folder to a name prefixed with the
                    // current time, with its colons and slashes removed. This takes every picture
                    // off its original name before the numbered names are given out. A failed move
                    // sets Value to the original path, and the later passes use that path.
                    for(int copyIndex = 0; copyIndex<pairs.Count; copyIndex++) {
                        Application.DoEvents();
                        CatalogScanner.LabelPair current=pairs[copyIndex];
                        string fileName=current.Key.Substring(current.Key.LastIndexOf(
                        "\\")+1);
                        string tempPath=current.Key.Substring(0,current.Key.LastIndexOf('\\')+1)+DateTime.Now.ToString().Replace(":","").Replace("/","")+fileName;
                        try {
                            File.Move(current.Key,tempPath);
                            current.Value=tempPath;
                        } catch {
                            current.Value=current.Key;
                        }
                        pairs[copyIndex]=current;
                    }
                    List<CatalogScanner.LabelPair> lastItems;
                    // With 12 pages p0..p11, GetRange takes p4..p11 and RemoveRange leaves p0..p3.
                    // InsertRange at 1 then gives p0, p4..p11, p1, p2, p3. The ten-page minimum
                    // keeps at least two pages outside the moved block. Without the flag,
                    // NaturalItemComparer orders the list instead.
                    if(moveLastToFront) {
                        lastItems=new List<CatalogScanner.LabelPair>();
                        lastItems=pairs.GetRange(
                        pairs.Count-8,8);
                        pairs.RemoveRange(pairs.Count-8,8);
                        pairs.InsertRange(1,lastItems);
                    } else {
                        pairs.Sort(new NaturalItemComparer());
                    }
                    // Second pass: numbers the pairs from 1 in their new order. Each new name is
                    // "Sample{n}.png" followed by the whole time-stamped name, so the third pair
                    // becomes Sample3.png, then the stamp, then its old file name. A failed move
                    // keeps Value at the previous path.
                    for(int renameIndex = 0; renameIndex<pairs.Count; renameIndex++) {
                        Application.DoEvents();
                        var renamed=pairs[renameIndex];
                        string oldName=renamed.Value.Substring(renamed.Value.LastIndexOf("\\")+1);
                        number++;
                        string targetPath=renamed.Value.Substring(0,renamed.Value.LastIndexOf('\\')+1)+string.Format("Sample{0}.png",number)+oldName;
                        try {
                            File.Move(renamed.Value,targetPath);
                            renamed.Value=targetPath;
                        } catch {
                        }
                        pairs[renameIndex]=renamed;
                    }
                    // Writes the new paths back over the same filePaths range in list order, so
                    // page FirstIndex+k now holds the k-th pair, and then sets indexOutdated.
                    number=0;
                    for(int page = entry.FirstIndex; page<=entry.LastIndex; page++) {
                        Application.DoEvents();
                        if(page>=filePaths.Count) {
                            break;
                        }
                        filePaths[page]=pairs[number].Value;
                        number++;
                    }
                    isRenumbering=false;
                    indexOutdated=true;
                    for(int recordIndex = 0; recordIndex<CatalogScanner.TitleRecords.Count; recordIndex++) {
                        Application.DoEvents();
                        CatalogScanner.ScanRecord scanned = CatalogScanner.TitleRecords[recordIndex];
                        // A record of a picture in the folder follows the picture to its new
                        // name. The first matching pair wins.
                        if(EnsureTrailingSeparator(scanned.Code).StartsWith(EnsureTrailingSeparator(folder),StringComparison.OrdinalIgnoreCase)) {
                            for(int pairIndex = 0; pairIndex<pairs.Count; pairIndex++) {
                                Application.DoEvents();
                                var candidate = CatalogScanner.TitleRecords[recordIndex];
                                string recordPath = candidate.Code;
                                var original = pairs[pairIndex];
                                // The first pair whose original path starts the record's Code
                                // replaces that whole Code with the pair's current path.
                                if(recordPath.StartsWith(original.Key,StringComparison.OrdinalIgnoreCase)) {
                                    var record = CatalogScanner.TitleRecords[recordIndex];
                                    var match = pairs[pairIndex];
                                    record.Code=match.Value;
                                    CatalogScanner.TitleRecords[recordIndex]=record;
                                    break;
                                }
                            }
                        }
                    }
                    // If the folder was shown in the right panel, the panel is cleared and a new
                    // EntryControl tagged with the folder is passed to HandleNavigate to load it
                    // again.
                    ApplyToSecondaryPanel(entry,true);
                    EntryControl control;
                    if(isShown) {
                        ClearPicturePanel(false);
                        control=new EntryControl();
                        control.Tag=folder;
                        HandleNavigate(control,null);
                    }
                    SetStatusMessage(string.Concat("Press Ctrl+A to select...",folder.Substring(folder.LastIndexOf('\\')+1),Environment.NewLine),doneIcon);
                } catch {
                    isRenumbering=false;
                    SetStatusMessage("Cannot select snapshot.",new PictureBox());
                }
            }
        }
        /// <summary>
        /// Menu handler for the variant that moves the last eight pages up behind the first, so the
        /// folder needs at least ten pages.
        /// </summary>
        private void OnRenumberLastFirstClick(object sender,EventArgs e) {
            RenumberFolderPictures(true);
        }
        /// <summary>
        /// Checks the first left panel control whose Tag starts with the menu's folder. With the
        /// overlay, only the remove item is checked; otherwise only the add item is. If no control
        /// matches, both check marks keep their previous state.
        /// </summary>
        private void OnTitleContextMenuOpening(object sender,CancelEventArgs e) {
            string folder=titleContextMenu.Tag as string;
            for(int index = 0; index<leftPanel.Controls.Count; index++) {
                Application.DoEvents();
                if(leftPanel.Controls[index].Tag!=null) {
                    if(((string)leftPanel.Controls[index].Tag).StartsWith(folder,StringComparison.OrdinalIgnoreCase)) {
                        if(((PageControl)leftPanel.Controls[index]).HasOverlay(ResourceLookup.GetString(7476))) {
                            titleAddToGalleryMenu.Checked=false;
                            titleRemoveFromGalleryMenuItem.Checked=true;
                        } else {
                            titleAddToGalleryMenu.Checked=true;
                            titleRemoveFromGalleryMenuItem.Checked=false;
                        }
                        break;
                    }
                }
            }
        }
    }
}
