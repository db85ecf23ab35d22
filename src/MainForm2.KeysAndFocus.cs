/*
 * Routes keyboard input and focus among the form's three flow panels: the left and right panels,
 * which scroll vertically, and the thumbnail panel, which scrolls horizontally.
 * OnPanelPreviewKeyDown dispatches by sender and key to the scroll methods, to MoveItem for
 * stepping between tiles, to Tab cycling, to Backspace clearing and finally to Escape handling.
 * The three Focus methods keep leftPanelActive, rightPanelActive and thumbnailPanelActive in step,
 * and RestorePanelFocus reads those flags to give focus back to the last active panel. Escape,
 * whether it arrives from a panel or from the form, clears currentPath and closes any open
 * mergeWindow.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace App
{
    public sealed partial class MainForm2 : Form
    {
        /// <summary>
        /// Handles keys for all three panels. Any sender other than the left or right panel takes
        /// the horizontal branch. An exception thrown by any branch is swallowed by the empty
        /// catch, so a key press never surfaces an error.
        /// </summary>
        private void OnPanelPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                if (sender.Equals(leftPanel) || sender.Equals(rightPanel))
                {
                    // Up and Down move by three small steps, and PageUp and PageDown by one large
                    // step; see ScrollUp.
                    if (e.KeyCode == Keys.Up)
                    {
                        ScrollUp(sender as FlowLayoutPanel, false);
                    }
                    else if (e.KeyCode == Keys.Down)
                    {
                        ScrollDown(sender as FlowLayoutPanel, false);
                    }
                    else if (e.KeyCode == Keys.PageUp)
                    {
                        ScrollUp(sender as FlowLayoutPanel, true);
                    }
                    else if (e.KeyCode == Keys.PageDown)
                    {
                        ScrollDown(sender as FlowLayoutPanel, true);
                    }
                    else if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.Shift)
                    {
                        if (sender.Equals(leftPanel))
                            FocusThumbnailPanel(thumbnailPanel, null);
                        else if (sender.Equals(rightPanel))
                            FocusLeftPanel(leftPanel, null);
                    }
                    else if (e.KeyCode == Keys.Left)
                    {
                        MoveItem(sender.Equals(leftPanel), false);
                    }
                    else if (e.KeyCode == Keys.Right)
                    {
                        MoveItem(sender.Equals(leftPanel), true);
                    }
                    else if (e.KeyCode == Keys.Tab)
                    {
                        if (sender.Equals(leftPanel))
                        {
                            FocusRightPanel(rightPanel, null);
                        }
                        else if (sender.Equals(rightPanel))
                        {
                            FocusThumbnailPanel(thumbnailPanel, null);
                        }
                    }
                    else if (e.KeyCode == Keys.Back)
                    {
                        // Backspace on the left panel lowers all three loading flags before
                        // OnClearClicked empties the view.
                        if (sender.Equals(leftPanel))
                        {
                            if (isTitleLoading)
                                isTitleLoading = false;
                            if (isGalleryFolderLoading)
                                isGalleryFolderLoading = false;
                            if (isPictureLoading)
                                isPictureLoading = false;
                            OnClearClicked(null, null);
                        }
                        else if (sender.Equals(rightPanel))
                        {
                            if (isGalleryFolderLoading)
                                isGalleryFolderLoading = false;
                            if (isPictureLoading)
                                isPictureLoading = false;
                            ClearPicturePanel(true);
                            ClearGalleryFolderPanel(true);
                            FocusLeftPanel(leftPanel, null);
                        }
                    }
                }
                else
                {
                    // The thumbnail panel scrolls horizontally, so Up and Left both move towards
                    // the start, and Down and Right towards the end.
                    if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left)
                    {
                        ScrollLeft(sender as FlowLayoutPanel, false);
                    }
                    else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right)
                    {
                        ScrollRight(sender as FlowLayoutPanel, false);
                    }
                    else if (e.KeyCode == Keys.PageUp)
                    {
                        ScrollLeft(sender as FlowLayoutPanel, true);
                    }
                    else if (e.KeyCode == Keys.PageDown)
                    {
                        ScrollRight(sender as FlowLayoutPanel, true);
                    }
                    else if (e.KeyCode == Keys.Tab && e.Modifiers == Keys.Shift)
                    {
                        if (sender.Equals(thumbnailPanel))
                        {
                            FocusRightPanel(rightPanel, null);
                        }
                    }
                    else if (e.KeyCode == Keys.Tab)
                    {
                        if (sender.Equals(thumbnailPanel))
                            FocusLeftPanel(leftPanel, null);
                    }
                    else if (e.KeyCode == Keys.Back)
                    {
                        // Backspace here clears only the picture panel and returns focus to the
                        // right panel.
                        if (sender.Equals(thumbnailPanel))
                        {
                            if (isPictureLoading)
                                isPictureLoading = false;
                            ClearPicturePanel(true);
                            FocusRightPanel(rightPanel, null);
                        }
                    }
                    else if (e.KeyCode == Keys.Return)
                    {
                        // Return opens the first thumbnail as if it were clicked, whatever is
                        // scrolled into view. With no thumbnails, Controls[0] throws and the catch
                        // below ignores the key.
                        if (sender.Equals(thumbnailPanel))
                        {
                            HandleThumbnailClick((PictureBox)thumbnailPanel.Controls[0], null);
                        }
                    }
                }
                // Escape is checked after the panel dispatch and for every sender, so it works
                // from any of the three panels.
                if (e.KeyCode == Keys.Escape)
                {
                    ClosePreviewOnEscape(null, e);
                }
            }
            catch { }
        }
        /// <summary>
        /// Does nothing unless the key is Escape; the sender is ignored. Otherwise it resets
        /// currentPath and tears down the merge window.
        /// </summary>
        private void ClosePreviewOnEscape(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (currentPath != "")
                {
                    currentPath = "";
                }
                // Close, then Dispose, releases the window, and nulling the field lets the next
                // Escape skip this block. Every tile in the right panel then has its background
                // reset to SystemColors.Window.
                if (mergeWindow != null)
                {
                    mergeWindow.Close();
                    mergeWindow.Dispose();
                    mergeWindow = null;
                    for (int index = 0; index < rightPanel.Controls.Count; index++)
                    {
                        rightPanel.Controls[index].BackColor = SystemColors.Window;
                    }
                }
            }
        }
        /// <summary>
        /// Form-level Escape with the same reset as ClosePreviewOnEscape, for key presses that
        /// reach the form instead of a panel's PreviewKeyDown.
        /// </summary>
        private void OnFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                if (currentPath != "")
                {
                    currentPath = "";
                }
                if (mergeWindow != null)
                {
                    mergeWindow.Close();
                    mergeWindow.Dispose();
                    mergeWindow = null;
                    for (int index = 0; index < rightPanel.Controls.Count; index++)
                    {
                        rightPanel.Controls[index].BackColor = SystemColors.Window;
                    }
                }
            }
        }
        /// <summary>
        /// Scrolls up by SmallChange*3, or by LargeChange when byPage, clamping at Minimum. Example
        /// with SmallChange 10 and Minimum 0: from Value 50 the step of 30 gives 20. From Value 25,
        /// 25-30 is not above 0, so Value is set to 0 instead of going negative.
        /// </summary>
        private void ScrollUp(FlowLayoutPanel panel, bool byPage)
        {
            if (panel == null)
                return;
            int step;
            if (byPage == false)
                step = panel.VerticalScroll.SmallChange * 3;
            else
                step = panel.VerticalScroll.LargeChange;
            int value = panel.VerticalScroll.Value;
            if (value - step > panel.VerticalScroll.Minimum)
            {
                panel.VerticalScroll.Value -= step;
            }
            else
            {
                panel.VerticalScroll.Value = panel.VerticalScroll.Minimum;
            }
            // PerformLayout makes the panel lay out its children again at the new scroll position.
            panel.PerformLayout();
            GC.Collect();
        }
        /// <summary>
        /// Mirror of ScrollUp, clamping at Maximum instead. Example with a step of 30 and Maximum
        /// 100: from Value 60 it goes to 90. From 90, 120 exceeds 100, so Value becomes 100.
        /// </summary>
        private void ScrollDown(FlowLayoutPanel panel, bool byPage)
        {
            if (panel == null)
                return;
            int step;
            if (byPage == false)
                step = panel.VerticalScroll.SmallChange * 3;
            else
                step = panel.VerticalScroll.LargeChange;
            int value = panel.VerticalScroll.Value;
            if (value + step <= panel.VerticalScroll.Maximum)
            {
                panel.VerticalScroll.Value += step;
            }
            else
            {
                panel.VerticalScroll.Value = panel.VerticalScroll.Maximum;
            }
            panel.PerformLayout();
            GC.Collect();
        }
        /// <summary>
        /// Left and Right arrows in the title or gallery panel open the tile before or after the
        /// selected one (the one marked 7460), as a click on it would.
        /// </summary>
        private void MoveItem(bool isLeftPanel, bool forward)
        {
            // Finds the selected tile. If several tiles hold the marker the last one wins. If none
            // does, index stays -1, so forward goes to the first tile and backward returns at
            // once.
            FlowLayoutPanel panel = isLeftPanel ? leftPanel : rightPanel;
            int index = -1;
            for (int i = 0; i < panel.Controls.Count; i++)
            {
                if (panel.Controls[i].Controls.ContainsKey(ResourceLookup.GetString(7460)))
                    index = i;
            }
            int next = forward ? index + 1 : index - 1;
            // Navigation stops at either end, and also stops at a hidden tile or one without a Tag
            // instead of skipping past it.
            if (next < 0 || next >= panel.Controls.Count || !panel.Controls[next].Visible || panel.Controls[next].Tag == null)
                return;
            panel.ScrollControlIntoView(panel.Controls[next]);
            // A PageControl is handled only in the left panel, while an EntryControl is handled in
            // whichever panel it sits. Each branch selects the tile, calls the panel's
            // clear-selection handler and then opens the tile's content.
            if (isLeftPanel && panel.Controls[next] is PageControl title)
            {
                SelectTitleTile(title);
                ClearLeftSelection(null, null);
                ShowGalleryFolderPage(title, null);
            }
            else if (panel.Controls[next] is EntryControl gallery)
            {
                SelectGalleryFolderTile(gallery);
                ClearRightSelection(null, null);
                HandleNavigate(gallery, "");
            }
        }
        /// <summary>
        /// Horizontal counterpart of ScrollUp for the thumbnail panel, with the same step sizes and
        /// the same clamp at Minimum.
        /// </summary>
        private void ScrollLeft(FlowLayoutPanel panel, bool byPage)
        {
            if (panel == null)
                return;
            int step;
            if (byPage == false)
                step = panel.HorizontalScroll.SmallChange * 3;
            else
                step = panel.HorizontalScroll.LargeChange;
            int value = panel.HorizontalScroll.Value;
            if (value - step > panel.HorizontalScroll.Minimum)
            {
                panel.HorizontalScroll.Value -= step;
            }
            else
            {
                panel.HorizontalScroll.Value = panel.HorizontalScroll.Minimum;
            }
            panel.PerformLayout();
            GC.Collect();
        }
        /// <summary>
        /// Horizontal counterpart of ScrollDown, clamped at HorizontalScroll.Maximum.
        /// </summary>
        private void ScrollRight(FlowLayoutPanel panel, bool byPage)
        {
            if (panel == null)
                return;
            int step;
            if (byPage == false)
                step = panel.HorizontalScroll.SmallChange * 3;
            else
                step = panel.HorizontalScroll.LargeChange;
            int value = panel.HorizontalScroll.Value;
            if (value + step <= panel.HorizontalScroll.Maximum)
            {
                panel.HorizontalScroll.Value += step;
            }
            else
            {
                panel.HorizontalScroll.Value = panel.HorizontalScroll.Maximum;
            }
            panel.PerformLayout();
            GC.Collect();
        }
        /// <summary>
        /// Gives focus back to whichever panel the Focus methods last marked active. If no flag is
        /// set, nothing receives focus.
        /// </summary>
        private void RestorePanelFocus(object sender, EventArgs e)
        {
            if (leftPanelActive)
                FocusLeftPanel(leftPanel, null);
            else if (rightPanelActive)
                FocusRightPanel(rightPanel, null);
            else if (thumbnailPanelActive)
                FocusThumbnailPanel(thumbnailPanel, null);
        }
        /// <summary>
        /// Clicks go through the Focus methods so the active flags stay in step with real focus;
        /// those methods never read their sender or args.
        /// </summary>
        private void OnLeftPanelClick(object sender, EventArgs e)
        {
            FocusLeftPanel(null, null);
        }
        private void OnRightPanelClick(object sender, EventArgs e)
        {
            FocusRightPanel(null, null);
        }
        private void OnThumbnailPanelClick(object sender, EventArgs e)
        {
            FocusThumbnailPanel(null, null);
        }
        /// <summary>
        /// Each Focus method sets its own flag and clears the other two before focusing, so at most
        /// one flag is true when RestorePanelFocus reads them.
        /// </summary>
        public void FocusLeftPanel(object sender, EventArgs e)
        {
            leftPanelActive = true;
            rightPanelActive = false;
            thumbnailPanelActive = false;
            leftPanel.Focus();
        }
        public void FocusRightPanel(object sender, EventArgs e)
        {
            rightPanelActive = true;
            leftPanelActive = false;
            thumbnailPanelActive = false;
            rightPanel.Focus();
        }
        public void FocusThumbnailPanel(object sender, EventArgs e)
        {
            thumbnailPanelActive = true;
            leftPanelActive = false;
            rightPanelActive = false;
            thumbnailPanel.Focus();
        }
    }
}
