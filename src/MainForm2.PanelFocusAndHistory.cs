/*
 * Handles focus highlighting for three panels and the search box, collapsing of the title
 * splitter, single-instance tool windows, and the back and forward history menus of the main form.
 * The fields leftPanelActive, rightPanelActive and thumbnailPanelActive record the panel entered
 * last. Each Enter handler sets exactly one of them and repaints the backgrounds, the Leave
 * handlers read them to pull focus back or clear colours, and RefocusActivePanel uses them to
 * restore focus. savedSplitterDistance is shared by ToggleCollapsedPanel and
 * RestoreSplitterDistance. AddRecentFileMenuItem fills historyBackMenu, which ShowLeftHistoryMenu
 * pops up beside its button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace App {
public sealed partial class MainForm2 : System.Windows.Forms.Form {
/// <summary>
/// Nothing is focused unless at least one of the other two panels passes ControlFocused.
/// </summary>
private void OnRightPanelLeave(object sender, EventArgs e) {
// While this panel is still marked active and one of the two sibling panels reports focus, focus
// is sent back here, so moving between panels does not change the active one through this path.
if (rightPanelActive == true) {
if (ControlFocused.Invoke(leftPanel) || ControlFocused.Invoke(thumbnailPanel)) ControlFocus.Invoke(rightPanel);
}
// This is a separate check rather than an else, so the flag is read again after any refocus above.
// The highlight is cleared only when some other handler has already reset the flag.
if (rightPanelActive == false) {
SetControlBackColor.Invoke(rightPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(galleryFoldersLabel, ColorEmpty.Invoke());}}private void OnLeftPanelLeave(object sender, EventArgs e) {
if (leftPanelActive == true) {
if (ControlFocused.Invoke(rightPanel) || ControlFocused.Invoke(thumbnailPanel)) ControlFocus.Invoke(leftPanel);
}
if (leftPanelActive == false) {
SetControlBackColor.Invoke(leftPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(titlesLabel, ColorEmpty.Invoke());}}private void OnThumbnailPanelLeave(object sender, EventArgs e) {
if (thumbnailPanelActive == true) {
if (ControlFocused.Invoke(leftPanel) || ControlFocused.Invoke(rightPanel)) ControlFocus.Invoke(thumbnailPanel);
}
if (thumbnailPanelActive == false) {
SetControlBackColor.Invoke(thumbnailPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(picturesLabel, ColorEmpty.Invoke());}}private void OnLeftPanelEnter(object sender, EventArgs e) {
// The three flags are set so that at most one is true at a time. The other Enter handlers keep the
// same rule, and RefocusActivePanel relies on it.
leftPanelActive = true;
rightPanelActive = false;
thumbnailPanelActive = false;
// The entered panel and its caption label get the highlight colour, and the other two pairs are
// reset to the empty colour so that only one pair is highlighted.
SetControlBackColor.Invoke(leftPanel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(titlesLabel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(thumbnailPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(picturesLabel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(rightPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(galleryFoldersLabel, ColorEmpty.Invoke());}private void OnRightPanelEnter(object sender, EventArgs e) {
rightPanelActive = true;
leftPanelActive = false;
thumbnailPanelActive = false;
SetControlBackColor.Invoke(rightPanel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(galleryFoldersLabel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(thumbnailPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(picturesLabel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(leftPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(titlesLabel, ColorEmpty.Invoke());}private void OnThumbnailPanelEnter(object sender, EventArgs e) {
thumbnailPanelActive = true;
leftPanelActive = false;
rightPanelActive = false;
SetControlBackColor.Invoke(thumbnailPanel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(picturesLabel, SystemColorsGradientActiveCaption.Invoke());
SetControlBackColor.Invoke(leftPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(titlesLabel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(rightPanel, ColorEmpty.Invoke());
SetControlBackColor.Invoke(galleryFoldersLabel, ColorEmpty.Invoke());}private void RefocusActivePanel(object sender, EventArgs e) {
// At most one of these branches runs because the Enter handlers keep the flags exclusive. If the
// search box cleared all three flags, nothing is focused.
if (leftPanelActive == true) {
ControlFocus.Invoke(leftPanel);
}
if (rightPanelActive == true) {
ControlFocus.Invoke(rightPanel);
}
if (thumbnailPanelActive == true) {
ControlFocus.Invoke(thumbnailPanel);
}}private void OnSearchBoxEnter(object sender, EventArgs e) {
// Clearing all three flags makes the Leave handlers skip their refocus branch, and
// RefocusActivePanel does nothing until a panel is entered again.
leftPanelActive = false;
rightPanelActive = false;
thumbnailPanelActive = false;
ControlFocus.Invoke(searchTextBox);}private void OnExportClick(object sender, EventArgs e) {
ExportList();}private void OnFindClick(object sender, EventArgs e) {
// The search is skipped when entries2 is empty or the trimmed box text counts as blank to
// IsBlankPath. The untrimmed text is what gets passed on.
if (ListCount.Invoke(entries2) == 0 || IsBlankPath(StringTrim.Invoke(ControlText.Invoke(searchTextBox)))) {
return;
}TextBoxSelectAll.Invoke(searchTextBox);
// The text is selected first so that the next typed query replaces it.
ShowTitlePage(ControlText.Invoke(searchTextBox), "");}private void OnSearchBoxKeyDown(object sender, KeyEventArgs e) {
if (KeyEventArgsKeyCode.Invoke(e) == Keys.Return) {
// Both arguments are null here, which works because OnFindClick never reads them.
OnFindClick(null, null);
} else if (KeyEventArgsKeyCode.Invoke(e) == Keys.Escape) {
// Escape empties the box without running a search.
SetControlText.Invoke(searchTextBox, "");}}private void ToggleCollapsedPanel(object sender, EventArgs e) {
// Above 25 this collapses the panel: the current distance is kept in savedSplitterDistance and the splitter
// moves to 25. Otherwise it restores the kept distance. A nonzero savedSplitterDistance therefore means
// "collapsed".
if (SplitterPanelWidth.Invoke(SplitContainerPanel1.Invoke(splitContainer)) > 25) {
// In the collapsed state the label is shrunk to zero size. The restore branch gives it a size of
// 128 by 128.
SetControlSize.Invoke(titlesLabel, new Size(0, 0));
savedSplitterDistance = SplitterPanelWidth.Invoke(SplitContainerPanel1.Invoke(splitContainer));SetSplitContainerSplitterDistance.Invoke(splitContainer, 25);
SetButtonImage.Invoke(collapseTitlesButton, PictureBoxImage.Invoke(expandPicture));
ToolTipSetToolTip.Invoke(HoverTips, collapseTitlesButton, ResourceLookup.GetString(25413));
} else {
SetControlSize.Invoke(titlesLabel, new Size(128, 128));
SetSplitContainerSplitterDistance.Invoke(splitContainer, savedSplitterDistance);
SetButtonImage.Invoke(collapseTitlesButton, PictureBoxImage.Invoke(collapsePicture));
ToolTipSetToolTip.Invoke(HoverTips, collapseTitlesButton, ResourceLookup.GetString(10652));
savedSplitterDistance = 0;
// The width is shrunk by one and then grown by one, so it ends up unchanged.
SetControlWidth.Invoke(leftPanel, ControlWidth.Invoke(leftPanel) - 1);
SetControlWidth.Invoke(leftPanel, ControlWidth.Invoke(leftPanel) + 1);
}
// The button position and arrows are recomputed after either branch, with a null
// SplitterEventArgs, which OnSplitterMoved does not read.
OnSplitterMoved(splitContainer, null);}private void OnSplitterMoved(object sender, SplitterEventArgs e) {
if (ScrollPropertiesVisible.Invoke(ScrollableControlVerticalScroll.Invoke(leftPanel))) {
if (SplitterPanelWidth.Invoke(SplitContainerPanel1.Invoke(splitContainer)) > 25) {
// The button is placed so that its right edge sits left of the splitter. For example, with
// splitContainer at left 0, a splitter distance of 200 and a button width of 24, this gives 200 -
// 24 - 17 = 159, while the other branches give 175.
SetControlLeft.Invoke(collapseTitlesButton, ControlLeft.Invoke(splitContainer) + SplitContainerSplitterDistance.Invoke(splitContainer) - ControlWidth.Invoke(collapseTitlesButton) - 17);
} else {
SetControlLeft.Invoke(collapseTitlesButton, ControlLeft.Invoke(splitContainer) + SplitContainerSplitterDistance.Invoke(splitContainer) - ControlWidth.Invoke(collapseTitlesButton) - 1);}} else {
SetControlLeft.Invoke(collapseTitlesButton, ControlLeft.Invoke(splitContainer) + SplitContainerSplitterDistance.Invoke(splitContainer) - ControlWidth.Invoke(collapseTitlesButton) - 1);
}
UpdateRightArrows();
UpdateLeftArrows();}private void RestoreSplitterDistance(object sender, EventArgs e) {
// When the panel is collapsed, the splitter is pinned back to 25 instead of the saved distance
// being restored.
if (savedSplitterDistance != 0) {
SetSplitContainerSplitterDistance.Invoke(splitContainer, 25);
}}private void ShowFolderSelectionForm(object sender, EventArgs e) {
// If a FolderSelectionForm is already open, it is brought forward and no second one is created.
foreach (Form openForm in ApplicationOpenForms.Invoke()) {
if (openForm is FolderSelectionForm) {
ControlBringToFront.Invoke((FolderSelectionForm)openForm);
return;
}
}
FolderSelectionForm form = new FolderSelectionForm();
ControlShow.Invoke(form);}private void ShowPictureBrowserForm(object sender, EventArgs e) {
foreach (Form openForm in ApplicationOpenForms.Invoke()) {
if (openForm is PictureBrowserForm) {
ControlBringToFront.Invoke((PictureBrowserForm)openForm);
return;
}
}
PictureBrowserForm form = new PictureBrowserForm();
ControlShow.Invoke(form);}private void ExitApplication(object sender, EventArgs e) {
ApplicationExit.Invoke();}private void AddRecentFileMenuItem(ImageEntry entry, bool toFolderMenu) {
ToolStripMenuItem historyItem = NewToolStripMenuItem.Invoke();

//skip the imageroot
string relativePath = GetRelativePath(entry.Name);
// The relative path plus a trailing separator is removed from the full name. If the remainder
// contains the looked-up marker string, folderPath becomes the relative prefix plus the text
// before the first marker. Otherwise it falls back to the full name.
string folderPath = StringReplace.Invoke(entry.Name, EnsureTrailingSeparator(relativePath), "");
if (StringContains.Invoke(folderPath, ResourceLookup.GetString(1586))) {
folderPath = StringConcat.Invoke(EnsureTrailingSeparator(relativePath), StringSubstring.Invoke(folderPath, 0, StringIndexOf.Invoke(folderPath, ResourceLookup.GetString(1586))));
} else {
folderPath = entry.Name;
}

// The label joins the last backslash segment of relativePath, a looked-up separator, and the text
// of folderPath after the last marker. The +1 skips one character past that marker.
SetToolStripItemText.Invoke(historyItem, StringConcat.Invoke(StringSubstring.Invoke(relativePath, StringLastIndexOf.Invoke(relativePath, '\\') + 1), ResourceLookup.GetString(10344), StringSubstring.Invoke(folderPath, StringLastIndexOf.Invoke(folderPath, ResourceLookup.GetString(1586)) + 1)));
// The tag keeps the full entry name, and the click handler is attached to each new item.
SetToolStripItemTag.Invoke(historyItem, entry.Name);
AddClickHandler.Invoke(historyItem, new EventHandler(OnMenuItemClick));
// The flag picks the menu: historyBackMenu when true, historyForwardMenu when false.
if (toFolderMenu) {
// The new item goes at the top unless the current top item has the same text. This suppresses only
// back-to-back duplicates, not repeats further down.
if (CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)) == 0 || StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0)), ToolStripItemText.Invoke(historyItem))) {
ToolStripItemCollectionInsert.Invoke(ToolStripItems.Invoke(historyBackMenu), 0, historyItem);
}
} else {
if (CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)) == 0 || StringCompareNotEqual.Invoke(ToolStripItemText.Invoke(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0)), ToolStripItemText.Invoke(historyItem))) {
ToolStripItemCollectionInsert.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0, historyItem);
}
}
UpdateRemoveButtons();}private void ShowLeftHistoryMenu(object sender, EventArgs e) {
int formWidth = ControlWidth.Invoke(this);
int border, titleBar;
Size clientSize = ControlClientSize.Invoke(this);
// For example, widths 816 and 800 give border = 8. Heights 639 and 600 then give titleBar = 639
// - 600 - 16 = 23.
border = (formWidth - SizeWidth.Invoke(ref clientSize)) / 2;
int formHeight = ControlHeight.Invoke(this);
Size clientSizeForHeight = ControlClientSize.Invoke(this);
titleBar = formHeight - SizeHeight.Invoke(ref clientSizeForHeight) - 2 * border;

// The menu's right edge is aligned with the button's right edge: x adds the button's X and width
// and subtracts the menu width. y is placed one button height below the top of the client area,
// with the title bar and border added in.
ContextMenuStrip menu = historyBackMenu;
int formLeft = ControlLeft.Invoke(this);
Point buttonLocation = ControlLocation.Invoke(historyBackListButton);
ContextMenuStripShow.Invoke(menu, formLeft + PointX.Invoke(ref buttonLocation) + ControlWidth.Invoke(historyBackListButton) - ControlWidth.Invoke(historyBackMenu) + border, ControlTop.Invoke(this) + titleBar + ControlHeight.Invoke(historyBackListButton) + border);
}
}
}
