using System;
using System.Windows.Forms;
using System.Drawing;

namespace App {
public sealed partial class MainForm2 : System.Windows.Forms.Form {
/// <summary>
/// Nothing is focused unless at least one of the other two panels passes ControlStateReader.
/// </summary>
private void OnRightPanelLeave(object sender, EventArgs e) {
if (allowDrop == true) {
if (ControlStateReader.Invoke(leftPanel) || ControlStateReader.Invoke(thumbnailPanel)) ControlAttach.Invoke(rightPanel);
}
if (allowDrop == false) {
LabelTextSetter.Invoke(rightPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(galleryFoldersLabel, EmptyValueProvider.Call());}}private void OnLeftPanelLeave(object sender, EventArgs e) {
if (showGrid == true) {
if (ControlStateReader.Invoke(rightPanel) || ControlStateReader.Invoke(thumbnailPanel)) ControlAttach.Invoke(leftPanel);
}
if (showGrid == false) {
LabelTextSetter.Invoke(leftPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(titlesLabel, EmptyValueProvider.Call());}}private void OnThumbnailPanelLeave(object sender, EventArgs e) {
if (keepOnTop == true) {
if (ControlStateReader.Invoke(leftPanel) || ControlStateReader.Invoke(rightPanel)) ControlAttach.Invoke(thumbnailPanel);
}
if (keepOnTop == false) {
LabelTextSetter.Invoke(thumbnailPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(picturesLabel, EmptyValueProvider.Call());}}private void OnLeftPanelEnter(object sender, EventArgs e) {
// Each mode sets exactly one of the three flags and clears the other two. The matching labels get
// the other text, and the remaining labels are emptied.
showGrid = true;
allowDrop = false;
keepOnTop = false;
LabelTextSetter.Invoke(leftPanel, InstanceHolder068.Call());
LabelTextSetter.Invoke(titlesLabel, InstanceHolder068.Call());
LabelTextSetter.Invoke(thumbnailPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(picturesLabel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(rightPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(galleryFoldersLabel, EmptyValueProvider.Call());}private void OnRightPanelEnter(object sender, EventArgs e) {
allowDrop = true;
showGrid = false;
keepOnTop = false;
LabelTextSetter.Invoke(rightPanel, InstanceHolder068.Call());
LabelTextSetter.Invoke(galleryFoldersLabel, InstanceHolder068.Call());
LabelTextSetter.Invoke(thumbnailPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(picturesLabel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(leftPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(titlesLabel, EmptyValueProvider.Call());}private void OnThumbnailPanelEnter(object sender, EventArgs e) {
keepOnTop = true;
showGrid = false;
allowDrop = false;
LabelTextSetter.Invoke(thumbnailPanel, InstanceHolder068.Call());
LabelTextSetter.Invoke(picturesLabel, InstanceHolder068.Call());
LabelTextSetter.Invoke(leftPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(titlesLabel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(rightPanel, EmptyValueProvider.Call());
LabelTextSetter.Invoke(galleryFoldersLabel, EmptyValueProvider.Call());}private void RefocusActivePanel(object sender, EventArgs e) {
if (showGrid == true) {
ControlAttach.Invoke(leftPanel);
}
if (allowDrop == true) {
ControlAttach.Invoke(rightPanel);
}
if (keepOnTop == true) {
ControlAttach.Invoke(thumbnailPanel);
}}private void OnSearchBoxEnter(object sender, EventArgs e) {
// Clears all three flags, so after a reset no mode is active.
showGrid = false;
allowDrop = false;
keepOnTop = false;
ControlAttach.Invoke(searchTextBox);}private void OnExportClick(object sender, EventArgs e) {
ExportList();}private void CommitEditedPath(object sender, EventArgs e) {
// Nothing is rendered when entries2 is empty or the trimmed path is blank.
if (ProtectedHolder01.Invoke(entries2) == 0 || IsBlankPath(StringTrimmer.Invoke(ProtectedHolder86.Invoke(searchTextBox)))) {
return;
}InstanceHolder075.Invoke(searchTextBox);
ShowTitlePage(ProtectedHolder86.Invoke(searchTextBox), "");}private void OnEditKeyDown(object sender, KeyEventArgs e) {
if (ProtectedHolder123.Invoke(e) == Keys.Return) {
// Both arguments are null here, which works because CommitEditedPath never reads them.
CommitEditedPath(null, null);
} else if (ProtectedHolder123.Invoke(e) == Keys.Escape) {
ServiceHolder048.Invoke(searchTextBox, "");}}private void ToggleCollapsedPanel(object sender, EventArgs e) {
// Above 25 this collapses the panel: the current distance is kept in maxPages and the splitter
// moves to 25. Otherwise it restores the kept distance. A nonzero maxPages therefore means
// "collapsed".
if (ChildCounter.Invoke(ChildCollection.Invoke(splitContainer)) > 25) {
ProtectedHolder114.Invoke(titlesLabel, new Size(0, 0));
maxPages = ChildCounter.Invoke(ChildCollection.Invoke(splitContainer));SplitterDistanceSetter.Invoke(splitContainer, 25);
ButtonImageSetter.Invoke(loadAllButton, ProtectedHolder131.Invoke(footerBox));
ToolTipBinder.Invoke(HoverTips, loadAllButton, ResourceLookup.GetString(25413));
} else {
ProtectedHolder114.Invoke(titlesLabel, new Size(128, 128));
SplitterDistanceSetter.Invoke(splitContainer, maxPages);
ButtonImageSetter.Invoke(loadAllButton, ProtectedHolder131.Invoke(headerBox));
ToolTipBinder.Invoke(HoverTips, loadAllButton, ResourceLookup.GetString(10652));
maxPages = 0;
// These two calls cancel out, a net change of zero, so they must stay as a pair.
ChildOrder.Invoke(leftPanel, ScreenMetrics.Invoke(leftPanel) - 1);
ChildOrder.Invoke(leftPanel, ScreenMetrics.Invoke(leftPanel) + 1);
}
// Both arguments are null here, which works because OnSplitterMoved never reads them.
OnSplitterMoved(splitContainer, null);}private void OnSplitterMoved(object sender, SplitterEventArgs e) {
if (ProtectedHolder12.Invoke(ChildrenAccessor.Invoke(leftPanel))) {
if (ChildCounter.Invoke(ChildCollection.Invoke(splitContainer)) > 25) {
// When collapsed and the condition holds, the button sits 17 pixels in from the edge instead of 1.
LeftSetter.Invoke(loadAllButton, InternalHolder21.Invoke(splitContainer) + InstanceHolder137.Invoke(splitContainer) - ScreenMetrics.Invoke(loadAllButton) - 17);
} else {
LeftSetter.Invoke(loadAllButton, InternalHolder21.Invoke(splitContainer) + InstanceHolder137.Invoke(splitContainer) - ScreenMetrics.Invoke(loadAllButton) - 1);}} else {
LeftSetter.Invoke(loadAllButton, InternalHolder21.Invoke(splitContainer) + InstanceHolder137.Invoke(splitContainer) - ScreenMetrics.Invoke(loadAllButton) - 1);
}
UpdateRightArrows();
UpdateLeftArrows();}private void RestoreSplitterDistance(object sender, EventArgs e) {
// While collapsed, the splitter is pinned back to 25 each time this runs.
if (maxPages != 0) {
SplitterDistanceSetter.Invoke(splitContainer, 25);
}}private void ShowFolderSelectionForm(object sender, EventArgs e) {
// Only one window of this type is kept. The first one found gets the call, and a new one is
// created only when none is open.
foreach (Form openForm in InternalHolder115.Call()) {
if (openForm is FolderSelectionForm) {
ServiceHolder090.Invoke((FolderSelectionForm)openForm);
return;
}
}
FolderSelectionForm form = new FolderSelectionForm();
AppRunner.Invoke(form);}private void ShowPictureBrowserForm(object sender, EventArgs e) {
foreach (Form openForm in InternalHolder115.Call()) {
if (openForm is PictureBrowserForm) {
ServiceHolder090.Invoke((PictureBrowserForm)openForm);
return;
}
}
PictureBrowserForm form = new PictureBrowserForm();
AppRunner.Invoke(form);}private void ExitApplication(object sender, EventArgs e) {
ServiceHolder014.Call();}private void AddRecentFileMenuItem(ImageEntry entry, bool toFolderMenu) {
ToolStripMenuItem historyItem = MenuItemFactory.Call();

//skip the imageroot
string relativePath = GetRelativePath(entry.Name);
// The part of the name before the relative path is stripped first. If the marker string occurs,
// everything from the marker on is cut off and the path is rebuilt.
string folderPath = StringRemover.Invoke(entry.Name, EnsureTrailingSeparator(relativePath), "");
if (ServiceHolder043.Invoke(folderPath, ResourceLookup.GetString(1586))) {
folderPath = ServiceHolder117.Call(EnsureTrailingSeparator(relativePath), ProtectedHolder20.Invoke(folderPath, 0, IndexFinder.Invoke(folderPath, ResourceLookup.GetString(1586))));
} else {
folderPath = entry.Name;
}

InstanceHolder120.Invoke(historyItem, InstanceHolder109.Call(ProtectedHolder88.Invoke(relativePath, ServiceHolder051.Invoke(relativePath, '\\') + 1), ResourceLookup.GetString(10344), ProtectedHolder88.Invoke(folderPath, StringIndexer.Invoke(folderPath, ResourceLookup.GetString(1586)) + 1)));
TagSetter.Invoke(historyItem, entry.Name);
ClickHandlerAdder.Invoke(historyItem, new EventHandler(OnMenuItemClick));
// The flag picks the menu: historyBackMenu when true, historyForwardMenu when false.
if (toFolderMenu) {
// The item is inserted at the top only when the menu is empty or the check on the top item's text
// and the new text returns true. Otherwise it is never added.
if (CountReader2.Invoke(InstanceHolder149.Invoke(historyBackMenu)) == 0 || StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0)), ServiceHolder071.Invoke(historyItem))) {
ItemMover.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0, historyItem);
}
} else {
if (CountReader2.Invoke(InstanceHolder149.Invoke(historyForwardMenu)) == 0 || StringChecker.Call(ServiceHolder071.Invoke(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0)), ServiceHolder071.Invoke(historyItem))) {
ItemMover.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0, historyItem);
}
}
UpdateRemoveButtons();}private void ShowLeftHistoryMenu(object sender, EventArgs e) {
int formWidth = ScreenMetrics.Call(this);
int border, titleBar;
Size clientSize = InternalHolder19.Call(this);
// For example, widths 816 and 800 give border = 8. Heights 639 and 600 then give titleBar = 639
// - 600 - 16 = 23.
border = (formWidth - SizeWidth.Call(ref clientSize)) / 2;
int formHeight = ClientHeightGetter.Call(this);
Size clientSizeForHeight = InternalHolder19.Call(this);
titleBar = formHeight - ServiceHolder098.Call(ref clientSizeForHeight) - 2 * border;

ContextMenuStrip menu = historyBackMenu;
int formLeft = InternalHolder21.Call(this);
Point buttonLocation = ControlLocationGetter.Invoke(historyBackListButton);
// The menu's right edge lines up with the button's right edge, and the menu opens just below the
// button.
MenuPositioner.Invoke(menu, formLeft + InstanceHolder107.Call(ref buttonLocation) + ScreenMetrics.Invoke(historyBackListButton) - ScreenMetrics.Invoke(historyBackMenu) + border, FormHeightGetter.Call(this) + titleBar + ClientHeightGetter.Invoke(historyBackListButton) + border);
}
}
}
