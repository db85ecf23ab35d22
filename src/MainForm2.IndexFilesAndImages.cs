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
        /// Builds the whole index in memory and writes it once at the end. A cancel or abort
        /// mid-loop still writes the entries gathered so far.
        /// </summary>
        private void BuildIndex()
        {
            if (!InternalHolder36.Invoke(ServiceHolder041.Call(AppHost.Invoke())))
            {
                ProtectedHolder75.Call(AppHost.Invoke(), ServiceHolder117.Invoke(InternalHolder129.Invoke(), ResourceLookup.GetString(1586)));
                InstanceHolder086.Call(AppHost.Invoke());
            }
            else
            {
                SetStatusMessage(ServiceHolder117.Invoke((!InvokeRequiredCheck.Invoke(this)) ? ResourceLookup.GetString(21926) : "", ResourceLookup.GetString(21975)), this.LoadingIcon);
            }
            StreamWriter writer = null;
            FileStream stream = null;
            string currentDrive = "";
            string driveLabel = "";
            SetStatusMessage(ResourceLookup.GetString(22038), this.LoadingIcon);
            stream = FileStreamFactory.Invoke(ServiceHolder117.Invoke(ServiceHolder041.Call(AppHost.Invoke()), ResourceLookup.GetString(2303)), FileMode.Create, FileAccess.Write);
            writer = InternalHolder142.Invoke(stream);
            StringBuilder stringBuilder = InstanceHolder034.Invoke();
            string lastFolder = "";
            string lastRelative = "";
            string lastParent = "";
            // Headers are written only when a value differs from the previous path's, so paths of
            // one folder must be adjacent in filePaths or their headers repeat.
            for (int i = 0; i < ListCounter.Call(this.filePaths); i++)
            {
                InstanceHolder097.Invoke();
                if (this.cancelRequested || this.ParseAborted)
                {
                    break;
                }
                // A path that throws is skipped without an index line, and the loop carries on
                // with the next one.
                try
                {
                    string folder = this.FindEntryPath(ServiceHolder029.Call(this.filePaths, i));
                    string relative = this.GetRelativePath(ServiceHolder029.Call(this.filePaths, i));
                    string parent = this.GetParentFolder(ServiceHolder029.Call(this.filePaths, i));
                    string displayFolder = "";
                    // The drive label applies only when this substring check on the path passes.
                    // Otherwise displayFolder stays empty.
                    if (ServiceHolder115.Invoke(ProtectedHolder20.Call(ServiceHolder029.Call(this.filePaths, i), 1, 2), ResourceLookup.GetString(19592)))
                    {
                        // The drive list is searched only when the first three characters change,
                        // so a run of paths on one drive costs one lookup.
                        if (!StringMatcher.Call(currentDrive, ProtectedHolder20.Call(ServiceHolder029.Call(this.filePaths, i), 0, 3), StringComparison.OrdinalIgnoreCase))
                        {
                            currentDrive = ProtectedHolder20.Call(ServiceHolder029.Call(this.filePaths, i), 0, 3);
                            // Cleared before the search so a drive with no matching entry does not
                            // keep the previous drive's label.
                            driveLabel = "";
                            List<CatalogScanner.DriveEntry>.Enumerator enumerator = ServiceHolder083.Call(CatalogScanner.DriveEntries);
                            try
                            {
                                CatalogScanner.DriveEntry drive;
                                while (InternalHolder138.Invoke(ref enumerator))
                                {
                                    drive = InstanceHolder115.Invoke(ref enumerator);
                                    if (StringMatcher.Call(drive.Code, currentDrive, StringComparison.OrdinalIgnoreCase))
                                    {
                                        // A drive entry with an empty Name falls back to its Code.
                                        driveLabel = (StringChecker.Invoke(drive.Name, "")) ? drive.Name : drive.Code;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                enumerator.Dispose();
                            }
                        }
                        displayFolder = (StringChecker.Invoke(driveLabel, "")) ? ServiceHolder117.Invoke(driveLabel, ProtectedHolder88.Call(folder, ProtectedHolder141.Call(folder, '\\'))) : folder;
                    }
                    // All comparisons ignore case, so paths differing only in letter case group
                    // under one header.
                    if (!StringMatcher.Call(lastFolder, folder, StringComparison.OrdinalIgnoreCase))
                    {
                        InstanceHolder136.Call(stringBuilder, InstanceHolder109.Invoke(ResourceLookup.GetString(19638), displayFolder, ResourceLookup.GetString(1807)));
                        lastFolder = folder;
                        // Clearing the lower levels forces their headers to be written again under
                        // the new folder, even if the names repeat.
                        lastRelative = "";
                        lastParent = "";
                    }
                    if (!BooleanNegator.Call(AppHost.Invoke()))
                    {
                        if (!StringMatcher.Call(lastRelative, relative, StringComparison.OrdinalIgnoreCase))
                        {
                            // A relative path equal to the folder itself gets no subfolder header.
                            if (!StringMatcher.Call(relative, folder, StringComparison.OrdinalIgnoreCase))
                            {
                                InstanceHolder136.Call(stringBuilder, InstanceHolder109.Invoke(ResourceLookup.GetString(19641), StringRemover.Call(relative, ServiceHolder117.Invoke(folder, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                                lastRelative = relative;
                                lastParent = "";
                            }
                        }
                    }
                    if (!StringMatcher.Call(lastParent, parent, StringComparison.OrdinalIgnoreCase))
                    {
                        // When the parent is the relative folder itself, a fixed line is written
                        // instead of a stripped name.
                        if (StringMatcher.Call(parent, relative, StringComparison.OrdinalIgnoreCase))
                        {
                            InstanceHolder136.Call(stringBuilder, ResourceLookup.GetString(22111));
                        }
                        else
                        {
                            InstanceHolder136.Call(stringBuilder, InstanceHolder109.Invoke(ResourceLookup.GetString(19644), StringRemover.Call(parent, ServiceHolder117.Invoke(relative, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                        }
                        lastParent = parent;
                    }
                    // Each file line drops the parent prefix, so only the part below the last
                    // header is stored.
                    InstanceHolder136.Call(stringBuilder, ServiceHolder117.Invoke(StringRemover.Call(ServiceHolder029.Call(this.filePaths, i), ServiceHolder117.Invoke(parent, ResourceLookup.GetString(1586)), ""), ResourceLookup.GetString(1807)));
                }
                catch
                {
                }
            }
            try
            {
                // A failed write sets ParseAborted, which also stops later runs of this loop until
                // it is reset.
                WriterHelper.Call(writer, stringBuilder);
            }
            catch
            {
                SetStatusMessage(ResourceLookup.GetString(22136), this.errorIcon);
                this.ParseAborted = true;
                return;
            }
            finally
            {
                // The writer is closed before its underlying stream.
                if (writer != null)
                {
                    InstanceHolder007.Call(writer);
                }
                if (stream != null)
                {
                    StreamCloser.Call(stream);
                }
                stream = null;
                writer = null;
            }
            // Only a write that succeeded reports done; a failed one keeps its error status.
            SetStatusMessage(InstanceHolder109.Invoke(ResourceLookup.GetString(22201), FormatHelper.Invoke(ResourceLookup.GetString(19679), this.filePaths.Count), ResourceLookup.GetString(22234)), this.doneIcon);
        }
        /// <summary>
        /// Exports only entries whose Name is not empty. count reports those, not the size of
        /// entries2.
        /// </summary>
        private void ExportList()
        {
            SetStatusMessage(ResourceLookup.GetString(22273), this.LoadingIcon);
            StreamWriter writer = null;
            FileStream stream = null;
            int count = 0;
            StringBuilder stringBuilder;
            try
            {
                stream = FileStreamFactory.Invoke(ServiceHolder117.Invoke(InternalHolder129.Invoke(), ResourceLookup.GetString(22332)), FileMode.Create, FileAccess.Write);
                writer = InternalHolder142.Invoke(stream);
                stringBuilder = InstanceHolder034.Invoke();
                for (int i = 0; i < ProtectedHolder01.Call(this.entries2); i++)
                {
                    InstanceHolder097.Invoke();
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
                    ImageEntry entry = EntryAt.Call(this.entries2, i);
                    if (StringChecker.Invoke(entry.Name, ""))
                    {
                        ImageEntry current = EntryAt.Call(this.entries2, i);
                        InstanceHolder136.Call(stringBuilder, ServiceHolder117.Invoke(current.Name, ResourceLookup.GetString(21805)));
                        count++;
                    }
                }
                WriterHelper.Call(writer, stringBuilder);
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
                    InstanceHolder007.Call(writer);
                }
                if (stream != null)
                {
                    StreamCloser.Call(stream);
                }
                stream = null;
                writer = null;
            }
            // Only an export that succeeded reports done; a failed one keeps its error status.
            SetStatusMessage(ResourceLookup.GetString(22426), this.doneIcon);
            // The finished message shows the export count and the output location.
            string[] parts = new string[5];
            parts[0] = ResourceLookup.GetString(22473);
            parts[1] = FormatHelper.Invoke(ResourceLookup.GetString(19679), count);
            parts[2] = ResourceLookup.GetString(22488);
            parts[3] = InternalHolder129.Invoke();
            parts[4] = ResourceLookup.GetString(22547);
            ServiceHolder011.Invoke(InstanceHolder084.Invoke(parts), ResourceLookup.GetString(22572), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            ServiceHolder090.Invoke(this);
        }
        /// <summary>
        /// Draws up to 10 random indexes in the entry's range, then falls back to a sequential scan
        /// from FirstIndex.
        /// </summary>
        private Image PickRandomImage(ImageEntry entry)
        {
            Random random = RandomSource.Invoke();
            int index = -1;
            int attempts = 0;
            int maxAttempts = 10;
            Image result = null;
            try
            {
                // index starts at -1 so at least one draw happens. The && chain runs the two path
                // checks before the costly image load, and a load is tried only when both pass.
                while ((index == -1
                    || !(InstanceHolder047.Call(ServiceHolder029.Call(this.filePaths, index), this.EnsureTrailingSeparator(entry.Name))
                        && InstanceHolder049.Invoke(ServiceHolder029.Call(this.filePaths, index))
                        && CatalogScanner.TryLoadImage(out result, ServiceHolder029.Call(this.filePaths, index))))
                    && attempts < maxAttempts)
                {
                    InstanceHolder097.Invoke();
                    // The range runs from FirstIndex to LastIndex. LastIndex + 1 as the upper bound lets
                    // LastIndex itself be drawn if the bound is exclusive.
                    index = ProtectedHolder125.Call(random, entry.FirstIndex, entry.LastIndex + 1);
                    attempts++;
                }
                // result is null only when the last draw failed, e.g. after 10 failed draws; then
                // the sequential scan takes over.
                if (result == null)
                {
                    return this.LoadImageFrom(entry);
                }
                return result;
            }
            catch
            {
            }
            return null;
        }
        /// <summary>
        /// Same selection as PickRandomImage, but returns the path. The image is loaded only to
        /// prove the file is usable.
        /// </summary>
        private string PickRandomPath(ImageEntry entry)
        {
            Random random = RandomSource.Invoke();
            int index = -1;
            int attempts = 0;
            int maxAttempts = 10;
            Image image = null;
            try
            {
                while ((index == -1
                    || !(InstanceHolder047.Call(ServiceHolder029.Call(this.filePaths, index), this.EnsureTrailingSeparator(entry.Name))
                        && InstanceHolder049.Invoke(ServiceHolder029.Call(this.filePaths, index))
                        && CatalogScanner.TryLoadImage(out image, ServiceHolder029.Call(this.filePaths, index))))
                    && attempts < maxAttempts)
                {
                    InstanceHolder097.Invoke();
                    index = ProtectedHolder125.Call(random, entry.FirstIndex, entry.LastIndex + 1);
                    attempts++;
                }
                // image is null only when the last draw failed; a loaded one is no longer needed.
                if (image == null)
                {
                    return this.FindNextPath(entry);
                }
                image.Dispose();
                return ServiceHolder029.Call(this.filePaths, index);
            }
            catch
            {
            }
            // Returned on exceptions. Callers treat an empty string as no path found.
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
                while (!(InstanceHolder047.Call(ServiceHolder029.Call(this.filePaths, entry.FirstIndex), this.EnsureTrailingSeparator(entry.Name))
                        && InstanceHolder049.Invoke(ServiceHolder029.Call(this.filePaths, entry.FirstIndex))
                        && CatalogScanner.TryLoadImage(out result, ServiceHolder029.Call(this.filePaths, entry.FirstIndex)))
                    && entry.FirstIndex < entry.LastIndex)
                {
                    InstanceHolder097.Invoke();
                    entry.FirstIndex += 1;
                }
                // Only reachable when the entry already started past its LastIndex.
                if (entry.FirstIndex > entry.LastIndex)
                {
                    return null;
                }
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
                while (!(InstanceHolder047.Call(ServiceHolder029.Call(this.filePaths, entry.FirstIndex), this.EnsureTrailingSeparator(entry.Name))
                        && InstanceHolder049.Invoke(ServiceHolder029.Call(this.filePaths, entry.FirstIndex))
                        && CatalogScanner.TryLoadImage(out image, ServiceHolder029.Call(this.filePaths, entry.FirstIndex)))
                    && entry.FirstIndex < entry.LastIndex)
                {
                    InstanceHolder097.Invoke();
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
                return ServiceHolder029.Call(this.filePaths, entry.FirstIndex);
            }
            catch
            {
            }
            return "";
        }
        /// <summary>
        /// Parameters come as height then width, while the bitmap takes width then height.
        /// </summary>
        private Image ResizeImage(ref Image source, int newHeight, int newWidth)
        {
            // The whole source is stretched onto the whole target, so the aspect ratio changes
            // unless the caller passes proportional sizes.
            Image image = BitmapFactory.Invoke(newWidth, newHeight);
            Graphics graphics = InternalHolder56.Invoke(image);
            try
            {
                InstanceHolder060.Call(graphics, InterpolationMode.HighQualityBicubic);
                InstanceHolder103.Call(graphics, source, new Rectangle(Point.Empty, ControlCollection2.Call(image)), new Rectangle(Point.Empty, ControlCollection2.Call(source)), GraphicsUnit.Pixel);
            }
            finally
            {
                // Only the Graphics is disposed here. The source is neither replaced nor disposed,
                // and the caller owns the returned image.
                if (graphics != null)
                {
                    ContainerDisposer.Call(graphics);
                }
            }
            return image;
        }
    }
}
