/*
 * Handles clicks on gallery caption labels, history menu items and picture page buttons, and keeps
 * the panel arrow buttons placed and the history buttons enabled. Except for right-clicks, which
 * only open a context menu, each click handler ends in HandleNavigate after updating the tile
 * selection or rewinding history. The back and forward history menus work as paired stacks:
 * choosing an entry moves the entries ahead of it into the opposite menu, then UpdateRemoveButtons
 * resyncs the buttons. All control access goes through delegate fields such as ControlVisible and
 * SetControlTop rather than direct property use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;

namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// For each visible arrow button, sets its top to the panel height minus 48 when
        /// ScrollPropertiesVisible is true for the panel's horizontal scroll, else minus 32; a
        /// 400-pixel panel gives 352 or 368, and hidden buttons keep their position.
        /// </summary>
        private void UpdateLeftArrows()
        {
            if (ControlVisible.Invoke(PrevLeftButton))
            {
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(leftPanel)))
                {
                    SetControlTop.Invoke(PrevLeftButton, ControlHeight.Invoke(leftPanel) - 48);
                }
                else
                {
                    SetControlTop.Invoke(PrevLeftButton, ControlHeight.Invoke(leftPanel) - 32);
                }
            }
            if (ControlVisible.Invoke(NextLeftButton))
            {
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(leftPanel)))
                {
                    SetControlTop.Invoke(NextLeftButton, ControlHeight.Invoke(leftPanel) - 48);
                }
                else
                {
                    SetControlTop.Invoke(NextLeftButton, ControlHeight.Invoke(leftPanel) - 32);
                }
            }
        }

        /// <summary>
        /// Applies the same placement rule as UpdateLeftArrows to the right panel's buttons, so the
        /// two methods must change together to keep their offsets matching.
        /// </summary>
        private void UpdateRightArrows()
        {
            if (ControlVisible.Invoke(PrevRightButton))
            {
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(rightPanel)))
                {
                    SetControlTop.Invoke(PrevRightButton, ControlHeight.Invoke(rightPanel) - 48);
                }
                else
                {
                    SetControlTop.Invoke(PrevRightButton, ControlHeight.Invoke(rightPanel) - 32);
                }
            }
            if (ControlVisible.Invoke(NextRightButton))
            {
                if (ScrollPropertiesVisible.Invoke(ScrollableControlHorizontalScroll.Invoke(rightPanel)))
                {
                    SetControlTop.Invoke(NextRightButton, ControlHeight.Invoke(rightPanel) - 48);
                }
                else
                {
                    SetControlTop.Invoke(NextRightButton, ControlHeight.Invoke(rightPanel) - 32);
                }
            }
        }

        private void OnLabelMouseDown(object sender, MouseEventArgs e)
        {
            // A Label sender is swapped for its parent, so later casts see the containing control;
            // the left-click path then needs that control to be a CaptionLabel.
            if (sender is Label)
            {
                sender = ControlParent.Invoke((Label)sender);
            }

            if (MouseEventArgsButton.Invoke(e) == MouseButtons.Right)
            {
                try
                {
                    // The menu's Tag comes from a CaptionLabel's Tag or else a ToolStripMenuItem's
                    // Tag, so any other sender type fails the cast; any exception is swallowed and
                    // the handler still returns below.
                    SetControlTag.Invoke(galleryFolderContextMenu, sender is CaptionLabel ? ConversionsToString.Invoke(ControlTag.Invoke((CaptionLabel)sender)) : ConversionsToString.Invoke(ToolStripItemTag.Invoke((ToolStripMenuItem)sender)));
                    Point cursor = CursorPosition.Invoke();
                    int left = PointX.Invoke(ref cursor);
                    Point cursorAgain = CursorPosition.Invoke();
                    ContextMenuStripShow.Invoke(galleryFolderContextMenu, left, PointY.Invoke(ref cursorAgain));
                }
                catch
                {
                }

                // Returning here means a right-click never changes the selection or navigates.
                return;
            }

            // A transfer happens only when currentPath is non-empty and the clicked tile carries a
            // Tag.
            if (StringCompareNotEqual.Invoke(currentPath, ""))
            {
                if (ControlTag.Invoke((CaptionLabel)sender) != null)
                {
                    // The merge window is removed and released before TransferTo runs, and
                    // currentPath is reset afterwards.
                    DisposableDispose.Invoke(mergeWindow);
                    DisposableDispose.Invoke(mergeWindow);
                    mergeWindow = null;
                    TransferTo(ConversionsToString.Invoke(ControlTag.Invoke((CaptionLabel)sender)));
                    currentPath = "";
                }
            }

            // Reached for every non-right button, whether or not a transfer ran.
            SelectGalleryFolderTile((CaptionLabel)sender);
            ClearRightSelection(null, null);
            HandleNavigate(sender, "");
        }

        private void OnMenuItemClick(object sender, EventArgs e)
        {
            // History changes only when currentSelection has a Name; otherwise the handler goes
            // straight to overlay removal and navigation.
            if (currentSelection.Name != null)
            {
                // The menu the clicked item belongs to is found by comparing its owner's Text with
                // each history menu's Text, ignoring case.
                if (StringEquals.Invoke(ControlText.Invoke(ToolStripItemOwner.Invoke((ToolStripMenuItem)sender)), ControlText.Invoke(historyBackMenu), StringComparison.OrdinalIgnoreCase))
                {
                    AddRecentFileMenuItem(currentSelection, false);
                    // Moves leading entries into the other list at index 0, one at a time, as long
                    // as the loop condition on the clicked item holds. An entry named as the other
                    // list's first is dropped instead, so that name is not listed twice.
                    while (StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0)), ToolStripItemText.Invoke((ToolStripMenuItem)sender)))
                    {
                        if (CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)) == 0 || StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0)), ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0))))
                        {
                            // The loop ends only once the back list's first item changes, so it
                            // relies on this insert taking the item out of the back list. Example:
                            // back [C, B, A], forward empty, click A: C moves to forward, then B
                            // goes in front of it, leaving back [A] and forward [B, C].
                            ToolStripItemCollectionInsert.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0, ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0));
                        }
                        else
                        {
                            ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyBackMenu), 0);
                        }
                    }

                    // The clicked item itself now sits at index 0 and is removed, so it ends up in
                    // neither list.
                    ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyBackMenu), 0);
                    UpdateRemoveButtons();
                    // Clearing the selection makes the next menu click skip the history update
                    // until a new selection is set.
                    currentSelection = default(MainForm2.ImageEntry);
                }
                else
                {
                    if (StringEquals.Invoke(ControlText.Invoke(ToolStripItemOwner.Invoke((ToolStripMenuItem)sender)), ControlText.Invoke(historyForwardMenu), StringComparison.OrdinalIgnoreCase))
                    {
                        AddRecentFileMenuItem(currentSelection, true);
                        // Mirrors the back-menu loop with the roles swapped: forward entries ahead
                        // of the clicked one move to the front of the back menu.
                        while (StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0)), ToolStripItemText.Invoke((ToolStripMenuItem)sender)))
                        {
                            if (CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)) == 0 || StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0)), ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0))))
                            {
                                ToolStripItemCollectionInsert.Invoke(ToolStripItems.Invoke(historyBackMenu), 0, ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0));
                            }
                            else
                            {
                                ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0);
                            }
                        }

                        ToolStripItemCollectionRemoveAt.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0);
                        UpdateRemoveButtons();
                        currentSelection = default(MainForm2.ImageEntry);
                    }
                }
            }

            int index = 0;
            // The count is reread on each pass, and every control in the right panel must be a
            // CaptionLabel for the cast below.
            while (index < CollectionCount.Invoke(ControlControls.Invoke(rightPanel)))
            {
                // Processes queued window messages on each pass, so other handlers can run while
                // the overlays are being removed.
                ApplicationDoEvents.Invoke();
                ((CaptionLabel)ControlCollectionItem.Invoke(ControlControls.Invoke(rightPanel), index)).RemoveOverlay(ResourceLookup.GetString(7460));
                // The checked addition throws on overflow instead of wrapping.
                index = checked(index + 1);
            }

            HandleNavigate(sender, "");
        }

        /// <summary>
        /// Each history button pair is enabled exactly when its menu has at least one item; it is
        /// called after items are moved between the menus.
        /// </summary>
        private void UpdateRemoveButtons()
        {
            if (CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)) > 0)
            {
                SetControlEnabled.Invoke(historyBackButton, true);
                SetControlEnabled.Invoke(historyBackListButton, true);
            }
            else
            {
                SetControlEnabled.Invoke(historyBackButton, false);
                SetControlEnabled.Invoke(historyBackListButton, false);
            }

            if (CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)) > 0)
            {
                SetControlEnabled.Invoke(historyForwardButton, true);
                SetControlEnabled.Invoke(historyForwardListButton, true);
            }
            else
            {
                SetControlEnabled.Invoke(historyForwardButton, false);
                SetControlEnabled.Invoke(historyForwardListButton, false);
            }
        }

        /// <summary>
        /// The sender must be a Button, since it is cast before its ControlName value is read.
        /// </summary>
        private void OnPicturePageButtonClick(object sender, EventArgs e)
        {
            // Buttons pass the ControlName value as the second argument, where the label and menu
            // handlers pass an empty string.
            HandleNavigate(sender, ControlName.Invoke((Button)sender));
        }
    }
}
