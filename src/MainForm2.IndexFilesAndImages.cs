/*
 * Builds and saves a text index of the paths in filePaths, exports the names in entries2 to a
 * file, picks a random or the next usable image or path from an entry's index range, and scales
 * images. BuildIndex and ExportList collect all output in a StringBuilder and write it with one
 * call, stopping early when the cancelRequested, scanAborted or listBuildingStopped flags are set.
 * A path counts as usable for an entry only if it starts with the entry's Name plus a trailing
 * separator, exists on disk and loads through CatalogScanner.TryLoadImage. The random pickers fall
 * back to the sequential scanners, which move entry.FirstIndex forward in place, so later calls
 * begin at the index a scan stopped on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Writes one line per path in filePaths, with header lines added whenever the folder,
        /// relative or parent value changes from the previous path. Paths with the same folder only
        /// share headers when they sit next to each other in the list. Any exception on one path
        /// skips that path silently and the loop goes on.
        /// </summary>
        private void BuildIndex()
        {
            if (!DirectoryExists.Invoke(SettingsDatabasePath.Invoke(SettingsDefault.Invoke())))
            {
                SetSettingsDatabasePath.Invoke(SettingsDefault.Invoke(), StringConcat.Invoke(ApplicationStartupPath.Invoke(), ResourceLookup.GetString(1586)));
                SettingsSave.Invoke(SettingsDefault.Invoke());
            }
            else
            {
                // The extra leading text is only added when the call is already on the form's UI
                // thread.
                SetStatusMessage(StringConcat.Invoke((!ControlInvokeRequired.Invoke(this)) ? ResourceLookup.GetString(21926) : "", ResourceLookup.GetString(21975)), this.busyIcon);
            }
            StreamWriter writer = null;
            FileStream stream = null;
            string currentDrive = "";
            string driveLabel = "";
            SetStatusMessage(ResourceLookup.GetString(22038), this.busyIcon);
            stream = NewFileStream.Invoke(StringConcat.Invoke(SettingsDatabasePath.Invoke(SettingsDefault.Invoke()), ResourceLookup.GetString(2303)), FileMode.Create, FileAccess.Write);
            writer = NewStreamWriter.Invoke(stream);
            StringBuilder stringBuilder = NewStringBuilder.Invoke();
            string lastFolder = "";
            string lastRelative = "";
            string lastParent = "";
            // The count is read again on every pass, so the bound follows the current size of
            // filePaths.
            for (int i = 0; i < ListCount.Invoke(this.filePaths); i++)
            {
                // Lets pending window messages run between paths so the form stays responsive
                // while the index is built.
                ApplicationDoEvents.Invoke();
                if (this.cancelRequested || this.scanAborted)
                {
                    break;
                }
                try
                {
                    string folder = this.FindEntryPath(ListItem.Invoke(this.filePaths, i));
                    string relative = this.GetRelativePath(ListItem.Invoke(this.filePaths, i));
                    string parent = this.GetParentFolder(ListItem.Invoke(this.filePaths, i));
                    string displayFolder = "";
                    // Only paths whose characters at positions 1 and 2 match this resource string
                    // get a drive label. Other paths keep displayFolder empty in their folder
                    // header.
                    if (StringCompareEqual.Invoke(StringSubstring.Invoke(ListItem.Invoke(this.filePaths, i), 1, 2), ResourceLookup.GetString(19592)))
                    {
                        // The drive list is searched only when the first three characters change,
                        // so a run of paths on one drive reuses the cached label.
                        if (!StringEquals.Invoke(currentDrive, StringSubstring.Invoke(ListItem.Invoke(this.filePaths, i), 0, 3), StringComparison.OrdinalIgnoreCase))
                        {
                            currentDrive = StringSubstring.Invoke(ListItem.Invoke(this.filePaths, i), 0, 3);
                            driveLabel = "";
                            List<CatalogScanner.DriveEntry>.Enumerator enumerator = ListGetEnumerator.Invoke(CatalogScanner.DriveEntries);
                            try
                            {
                                CatalogScanner.DriveEntry drive;
                                while (ListEnumeratorMoveNext.Invoke(ref enumerator))
                                {
                                    drive = ListEnumeratorCurrent.Invoke(ref enumerator);
                                    if (StringEquals.Invoke(drive.Code, currentDrive, StringComparison.OrdinalIgnoreCase))
                                    {
                                        // An entry with an empty Name falls back to its Code. A
                                        // drive with no matching entry leaves the label empty, and
                                        // the raw folder is used below.
                                        driveLabel = (StringCompareNotEqual.Invoke(drive.Name, "")) ? drive.Name : drive.Code;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                enumerator.Dispose();
                            }
                        }
                        // The label replaces everything before the folder's first backslash. For
                        // example, folder D:\Photos with label Backup gives Backup\Photos.
                        displayFolder = (StringCompareNotEqual.Invoke(driveLabel, "")) ? StringConcat.Invoke(driveLabel, StringSubstring.Invoke(folder, StringIndexOf.Invoke(folder, '\\'))) : folder;
                    }
                    // A new folder clears both lower levels, so its relative and parent headers
                    // are written again even if their text matches the previous folder's.
                    if (!StringEquals.Invoke(lastFolder, folder, StringComparison.OrdinalIgnoreCase))
                    {
                        StringBuilderAppend.Invoke(stringBuilder, StringConcat.Invoke(ResourceLookup.GetString(19638), displayFolder, ResourceLookup.GetString(1807)));
                        lastFolder = folder;
                        lastRelative = "";
                        lastParent = "";
                    }
                    // The titles-only view leaves out the relative-path headers but keeps the
                    // parent headers and file lines.
                    if (!SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
                    {
                        if (!StringEquals.Invoke(lastRelative, relative, StringComparison.OrdinalIgnoreCase))
                        {
                            // A relative path equal to the folder gets no header of its own.
                            if (!StringEquals.Invoke(relative, folder, StringComparison.OrdinalIgnoreCase))
                            {
                                StringBuilderAppend.Invoke(stringBuilder, StringConcat.Invoke(ResourceLookup.GetString(19641), StringReplace.Invoke(relative, StringConcat.Invoke(folder, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                                lastRelative = relative;
                                // Clearing lastParent makes the next parent header print under the
                                // new relative header.
                                lastParent = "";
                            }
                        }
                    }
                    if (!StringEquals.Invoke(lastParent, parent, StringComparison.OrdinalIgnoreCase))
                    {
                        // A parent equal to the relative path writes a fixed resource line instead
                        // of a trimmed name.
                        if (StringEquals.Invoke(parent, relative, StringComparison.OrdinalIgnoreCase))
                        {
                            StringBuilderAppend.Invoke(stringBuilder, ResourceLookup.GetString(22111));
                        }
                        else
                        {
                            StringBuilderAppend.Invoke(stringBuilder, StringConcat.Invoke(ResourceLookup.GetString(19644), StringReplace.Invoke(parent, StringConcat.Invoke(relative, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                        }
                        lastParent = parent;
                    }
                    // Each file line is the full path with its parent and the resource suffix
                    // removed, so it normally holds just the file's own name.
                    StringBuilderAppend.Invoke(stringBuilder, StringConcat.Invoke(StringReplace.Invoke(ListItem.Invoke(this.filePaths, i), StringConcat.Invoke(parent, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                }
                catch
                {
                }
            }
            // The whole index is kept in memory and written in one call.
            try
            {
                // A failed write sets scanAborted, which also stops later runs of this loop until
                // it is reset.
                TextWriterWrite.Invoke(writer, stringBuilder);
            }
            catch
            {
                SetStatusMessage(ResourceLookup.GetString(22136), this.errorIcon);
                this.scanAborted = true;
                return;
            }
            finally
            {
                // The writer is closed before the stream it wraps. This finally block also runs on
                // the early return in the catch.
                if (writer != null)
                {
                    StreamWriterClose.Invoke(writer);
                }
                if (stream != null)
                {
                    StreamClose.Invoke(stream);
                }
                stream = null;
                writer = null;
            }
            // Only a write that succeeded reports done; a failed one keeps its error status.
            SetStatusMessage(StringConcat.Invoke(ResourceLookup.GetString(22201), StringFormat.Invoke(ResourceLookup.GetString(19679), this.filePaths.Count), ResourceLookup.GetString(22234)), this.doneIcon);
        }
        /// <summary>
        /// Writes the Name of each entry in entries2 that has a non-empty Name to a file under the
        /// startup path, then reports how many were written. The file is opened inside the try, so
        /// a failed open ends with the same error status as a failed write.
        /// </summary>
        private void ExportList()
        {
            SetStatusMessage(ResourceLookup.GetString(22273), this.busyIcon);
            StreamWriter writer = null;
            FileStream stream = null;
            int count = 0;
            StringBuilder stringBuilder;
            try
            {
                stream = NewFileStream.Invoke(StringConcat.Invoke(ApplicationStartupPath.Invoke(), ResourceLookup.GetString(22332)), FileMode.Create, FileAccess.Write);
                writer = NewStreamWriter.Invoke(stream);
                stringBuilder = NewStringBuilder.Invoke();
                for (int i = 0; i < ListCount.Invoke(this.entries2); i++)
                {
                    ApplicationDoEvents.Invoke();
                    if (this.cancelRequested)
                    {
                        break;
                    }
                    // Both cancel and Stop list building end the export but still write the names
                    // collected so far.
                    if (this.listBuildingStopped)
                    {
                        break;
                    }
                    ImageEntry entry = ListItem.Invoke(this.entries2, i);
                    // Entries with an empty Name are neither written nor counted.
                    if (StringCompareNotEqual.Invoke(entry.Name, ""))
                    {
                        ImageEntry current = ListItem.Invoke(this.entries2, i);
                        StringBuilderAppend.Invoke(stringBuilder, StringConcat.Invoke(current.Name, ResourceLookup.GetString(21805)));
                        count++;
                    }
                }
                TextWriterWrite.Invoke(writer, stringBuilder);
            }
            catch
            {
                SetStatusMessage(ResourceLookup.GetString(22355), this.errorIcon);
                return;
            }
            finally
            {
                if (writer != null)
                {
                    StreamWriterClose.Invoke(writer);
                }
                if (stream != null)
                {
                    StreamClose.Invoke(stream);
                }
                stream = null;
                writer = null;
            }
            // Only an export that succeeded reports done; a failed one keeps its error status.
            SetStatusMessage(ResourceLookup.GetString(22426), this.doneIcon);
            // The dialog text combines the written count with the startup-path folder that holds
            // the file.
            string[] parts = new string[5];
            parts[0] = ResourceLookup.GetString(22473);
            parts[1] = StringFormat.Invoke(ResourceLookup.GetString(19679), count);
            parts[2] = ResourceLookup.GetString(22488);
            parts[3] = ApplicationStartupPath.Invoke();
            parts[4] = ResourceLookup.GetString(22547);
            MessageBoxShow.Invoke(StringConcat.Invoke(parts), ResourceLookup.GetString(22572), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Brings the form back to the front after the modal dialog closes.
            ControlBringToFront.Invoke(this);
        }
        /// <summary>
        /// Draws up to 10 random indexes in the entry's range, then falls back to a sequential scan
        /// from FirstIndex.
        /// </summary>
        private Image PickRandomImage(ImageEntry entry)
        {
            Random random = NewRandom.Invoke();
            int index = -1;
            int attempts = 0;
            int maxAttempts = 10;
            Image result = null;
            try
            {
                // The checks run on the index drawn in the previous pass, and they are evaluated
                // before the attempt limit. This means the tenth draw is still tested when the
                // loop ends. For example, FirstIndex 5 and LastIndex 8 draw from 5 to 8. A passing
                // draw on attempt 3 ends the loop with result holding that image.
                while ((index == -1
                    || !(StringStartsWith.Invoke(ListItem.Invoke(this.filePaths, index), this.EnsureTrailingSeparator(entry.Name))
                        && FileExists.Invoke(ListItem.Invoke(this.filePaths, index))
                        && CatalogScanner.TryLoadImage(out result, ListItem.Invoke(this.filePaths, index))))
                    && attempts < maxAttempts)
                {
                    ApplicationDoEvents.Invoke();
                    // The range runs from FirstIndex to LastIndex. LastIndex + 1 as the upper bound lets
                    // LastIndex itself be drawn if the bound is exclusive.
                    index = RandomNext.Invoke(random, entry.FirstIndex, entry.LastIndex + 1);
                    attempts++;
                }
                // result is null only when the last draw failed, e.g. after 10 failed draws; then
                // the sequential scan takes over.
                if (result == null)
                {
                    // The fallback scan moves entry.FirstIndex forward to the first usable path,
                    // or to LastIndex if none is found.
                    return this.LoadImageFrom(entry);
                }
                return result;
            }
            catch
            {
            }
            // Any exception in the draws or the fallback returns null instead of propagating.
            return null;
        }
        /// <summary>
        /// Chooses an index the same way as PickRandomImage but returns the path. On exception it
        /// returns an empty string.
        /// </summary>
        private string PickRandomPath(ImageEntry entry)
        {
            Random random = NewRandom.Invoke();
            int index = -1;
            int attempts = 0;
            int maxAttempts = 10;
            Image image = null;
            try
            {
                // A full image load is used here only as a test that the path holds a readable
                // image.
                while ((index == -1
                    || !(StringStartsWith.Invoke(ListItem.Invoke(this.filePaths, index), this.EnsureTrailingSeparator(entry.Name))
                        && FileExists.Invoke(ListItem.Invoke(this.filePaths, index))
                        && CatalogScanner.TryLoadImage(out image, ListItem.Invoke(this.filePaths, index))))
                    && attempts < maxAttempts)
                {
                    ApplicationDoEvents.Invoke();
                    index = RandomNext.Invoke(random, entry.FirstIndex, entry.LastIndex + 1);
                    attempts++;
                }
                // image is null only when the last draw failed; a loaded one is no longer needed.
                if (image == null)
                {
                    return this.FindNextPath(entry);
                }
                image.Dispose();
                // index is the draw that passed the checks and ended the loop.
                return ListItem.Invoke(this.filePaths, index);
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Scans forward from FirstIndex, advancing entry.FirstIndex in place, and stops at the first
        /// path that passes all checks or at LastIndex.
        /// </summary>
        private Image LoadImageFrom(ImageEntry entry)
        {
            Image result = null;
            try
            {
                while (!(StringStartsWith.Invoke(ListItem.Invoke(this.filePaths, entry.FirstIndex), this.EnsureTrailingSeparator(entry.Name))
                        && FileExists.Invoke(ListItem.Invoke(this.filePaths, entry.FirstIndex))
                        && CatalogScanner.TryLoadImage(out result, ListItem.Invoke(this.filePaths, entry.FirstIndex)))
                    && entry.FirstIndex < entry.LastIndex)
                {
                    ApplicationDoEvents.Invoke();
                    entry.FirstIndex += 1;
                }
                // Only reachable when the entry already started past its LastIndex.
                if (entry.FirstIndex > entry.LastIndex)
                {
                    return null;
                }
                // After a scan that reached LastIndex without a match, result is whatever the last
                // TryLoadImage call produced.
                return result;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Path counterpart of LoadImageFrom, with the same forward scan and the same mutation of
        /// entry.FirstIndex.
        /// </summary>
        private string FindNextPath(ImageEntry entry)
        {
            Image image = null;
            try
            {
                while (!(StringStartsWith.Invoke(ListItem.Invoke(this.filePaths, entry.FirstIndex), this.EnsureTrailingSeparator(entry.Name))
                        && FileExists.Invoke(ListItem.Invoke(this.filePaths, entry.FirstIndex))
                        && CatalogScanner.TryLoadImage(out image, ListItem.Invoke(this.filePaths, entry.FirstIndex)))
                    && entry.FirstIndex < entry.LastIndex)
                {
                    ApplicationDoEvents.Invoke();
                    entry.FirstIndex += 1;
                }
                // image is null when the last path checked failed, as at LastIndex when no path in the
                // range passes; a loaded one is no longer needed.
                if (image != null)
                {
                    image.Dispose();
                }
                if (entry.FirstIndex > entry.LastIndex || image == null)
                {
                    return "";
                }
                // entry.FirstIndex now points at the path that passed, so the next call starts
                // there.
                return ListItem.Invoke(this.filePaths, entry.FirstIndex);
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Stretches the whole source onto a new bitmap of exactly newWidth by newHeight, so the
        /// aspect ratio is not kept. Note the height-then-width parameter order: ResizeImage(ref
        /// img, 100, 200) gives an image 200 wide and 100 tall. The source is neither replaced nor
        /// disposed, and the caller owns the returned bitmap.
        /// </summary>
        private Image ResizeImage(ref Image source, int newHeight, int newWidth)
        {
            Image image = NewBitmap.Invoke(newWidth, newHeight);
            Graphics graphics = GraphicsFromImage.Invoke(image);
            try
            {
                SetGraphicsInterpolationMode.Invoke(graphics, InterpolationMode.HighQualityBicubic);
                GraphicsDrawImage.Invoke(graphics, source, new Rectangle(Point.Empty, ImageSize.Invoke(image)), new Rectangle(Point.Empty, ImageSize.Invoke(source)), GraphicsUnit.Pixel);
            }
            finally
            {
                // The Graphics is disposed even if drawing throws. The new bitmap is returned only
                // when drawing succeeds.
                if (graphics != null)
                {
                    DisposableDispose.Invoke(graphics);
                }
            }
            return image;
        }
    }
}
