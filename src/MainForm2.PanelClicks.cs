using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Both arrows get the same offset from the panel's client height. If the panel check is
        /// true they sit 48 pixels up, otherwise 32; a 400-pixel panel gives 352 or 368.
        /// </summary>
        private void UpdateLeftArrows()
        {
            if (InternalHolder39.Invoke(PrevLeftButton))
            {
                if (ProtectedHolder12.Invoke(ServiceHolder121.Invoke(leftPanel)))
                {
                    InternalHolder34.Invoke(PrevLeftButton, ClientHeightGetter.Invoke(leftPanel) - 48);
                }
                else
                {
                    InternalHolder34.Invoke(PrevLeftButton, ClientHeightGetter.Invoke(leftPanel) - 32);
                }
            }
            if (InternalHolder39.Invoke(NextLeftButton))
            {
                if (ProtectedHolder12.Invoke(ServiceHolder121.Invoke(leftPanel)))
                {
                    InternalHolder34.Invoke(NextLeftButton, ClientHeightGetter.Invoke(leftPanel) - 48);
                }
                else
                {
                    InternalHolder34.Invoke(NextLeftButton, ClientHeightGetter.Invoke(leftPanel) - 32);
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateLeftArrows for the right panel, with the same 48 and 32 offsets, so the
        /// two sides stay aligned.
        /// </summary>
        private void UpdateRightArrows()
        {
            if (InternalHolder39.Invoke(UpRightButton))
            {
                if (ProtectedHolder12.Invoke(ServiceHolder121.Invoke(rightPanel)))
                {
                    InternalHolder34.Invoke(UpRightButton, ClientHeightGetter.Invoke(rightPanel) - 48);
                }
                else
                {
                    InternalHolder34.Invoke(UpRightButton, ClientHeightGetter.Invoke(rightPanel) - 32);
                }
            }
            if (InternalHolder39.Invoke(DownRightButton))
            {
                if (ProtectedHolder12.Invoke(ServiceHolder121.Invoke(rightPanel)))
                {
                    InternalHolder34.Invoke(DownRightButton, ClientHeightGetter.Invoke(rightPanel) - 48);
                }
                else
                {
                    InternalHolder34.Invoke(DownRightButton, ClientHeightGetter.Invoke(rightPanel) - 32);
                }
            }
        }

        private void OnLabelMouseDown(object sender, MouseEventArgs e)
        {
            // A plain Label sender is replaced first, because the left-click path below casts the
            // sender to CaptionLabel.
            if (sender is Label)
            {
                sender = ProtectedHolder38.Invoke((Label)sender);
            }

            // A right click only shows the context menu and returns, so it never navigates or
            // changes the middle panel.
            if (ServiceHolder142.Invoke(e) == MouseButtons.Right)
            {
                // Any failure while naming or placing the menu is swallowed, so the menu just does
                // not appear.
                try
                {
                    // The menu's name comes from the caption's tag text, or from a menu item when
                    // the sender is not a CaptionLabel.
                    LabelNameSetter.Invoke(galleryFolderContextMenu, sender is CaptionLabel ? TextAccessor.Invoke(TagAccessor.Invoke((CaptionLabel)sender)) : TextAccessor.Invoke(InstanceHolder145.Invoke((ToolStripMenuItem)sender)));
                    Point cursor = CursorLocator.Call();
                    int left = InstanceHolder107.Call(ref cursor);
                    Point cursorAgain = CursorLocator.Call();
                    MenuPositioner.Invoke(galleryFolderContextMenu, left, PointConverter.Call(ref cursorAgain));
                }
                catch
                {
                }

                return;
            }

            if (StringChecker.Call(currentPath, ""))
            {
                if (TagAccessor.Invoke((CaptionLabel)sender) != null)
                {
                    // The current root control is removed and released before TransferTo runs, and
                    // currentPath is reset afterwards.
                    ControlRemover.Invoke(currentRoot);
                    ServiceHolder024.Invoke(currentRoot);
                    currentRoot = null;
                    TransferTo(TextAccessor.Invoke(TagAccessor.Invoke((CaptionLabel)sender)));
                    currentPath = "";
                }
            }

            SelectGalleryFolderTile((CaptionLabel)sender);
            ClearRightSelection(null, null);
            HandleNavigate(sender, "");
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // With no selected entry, nothing is moved and only the status and navigation steps
            // below run.
            if (currentSelection.Name != null)
            {
                // Decides which list the clicked item belongs to by comparing names, ignoring
                // case.
                if (StringMatcher.Invoke(ProtectedHolder86.Invoke(ProtectedHolder14.Invoke((ToolStripMenuItem)sender)), ProtectedHolder86.Invoke(historyBackMenu), StringComparison.OrdinalIgnoreCase))
                {
                    AddRecentFileMenuItem(currentSelection, false);
                    // Moves leading entries into the other list at index 0, one at a time, as long
                    // as the loop condition on the clicked item holds. An entry named as the other
                    // list's first is dropped instead, so that name is not listed twice.
                    while (StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0)), ServiceHolder071.Invoke((ToolStripMenuItem)sender)))
                    {
                        if (CountReader2.Invoke(InstanceHolder149.Invoke(historyForwardMenu)) == 0 || StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0)), ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0))))
                        {
                            ItemMover.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0, ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0));
                        }
                        else
                        {
                            SelectionSetter.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0);
                        }
                    }

                    SelectionSetter.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0);
                    UpdateRemoveButtons();
                    // The selection is cleared so a later click does not move the same entry
                    // again.
                    currentSelection = default(MainForm2.ImageEntry);
                }
                else
                {
                    if (StringMatcher.Invoke(ProtectedHolder86.Invoke(ProtectedHolder14.Invoke((ToolStripMenuItem)sender)), ProtectedHolder86.Invoke(historyForwardMenu), StringComparison.OrdinalIgnoreCase))
                    {
                        AddRecentFileMenuItem(currentSelection, true);
                        while (StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0)), ServiceHolder071.Invoke((ToolStripMenuItem)sender)))
                        {
                            if (CountReader2.Invoke(InstanceHolder149.Invoke(historyBackMenu)) == 0 || StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0)), ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0))))
                            {
                                ItemMover.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0, ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0));
                            }
                            else
                            {
                                SelectionSetter.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0);
                            }
                        }

                        SelectionSetter.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0);
                        UpdateRemoveButtons();
                        currentSelection = default(MainForm2.ImageEntry);
                    }
                }
            }

            int index = 0;
            // The count is read again on every pass, and every right-panel child must be a
            // CaptionLabel or the cast throws.
            while (index < CountReader2.Invoke(ServiceHolder075.Invoke(rightPanel)))
            {
                InstanceHolder097.Call();
                ((CaptionLabel)ServiceHolder050.Invoke(ServiceHolder075.Invoke(rightPanel), index)).RemoveOverlay(ResourceLookup.GetString(7460));
                index = checked(index + 1);
            }

            HandleNavigate(sender, "");
        }

        private void UpdateRemoveButtons()
        {
            // Remove and Clear follow each list's count, so an empty list disables both of its
            // buttons.
            if (CountReader2.Invoke(InstanceHolder149.Invoke(historyBackMenu)) > 0)
            {
                ControlEnabler2.Invoke(historyBackButton, true);
                ControlEnabler2.Invoke(historyBackListButton, true);
            }
            else
            {
                ControlEnabler2.Invoke(historyBackButton, false);
                ControlEnabler2.Invoke(historyBackListButton, false);
            }

            if (CountReader2.Invoke(InstanceHolder149.Invoke(historyForwardMenu)) > 0)
            {
                ControlEnabler2.Invoke(historyForwardButton, true);
                ControlEnabler2.Invoke(historyForwardListButton, true);
            }
            else
            {
                ControlEnabler2.Invoke(historyForwardButton, false);
                ControlEnabler2.Invoke(historyForwardListButton, false);
            }
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            // Buttons pass the ButtonHeight value as the second argument, where the label and menu
            // handlers pass an empty string.
            HandleNavigate(sender, ButtonHeight.Invoke((Button)sender));
        }
    }
}
