/*
 * Drives the history menus, the batch-rename window, the status bar, the tools menu and
 * renumbering for the main form. All control and collection access goes through Invoke wrappers
 * rather than direct member calls. Opening the newest back or forward entry hands that menu's
 * first item to OnMenuItemClick, the same handler a click on the item uses. SetStatusMessage lets
 * the isMoving, isCopying, isDeleting and isRenumbering flags override the caller's icon.
 */
namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        private void ShowRightHistoryMenu(object sender, System.EventArgs e) {
            int formWidth = ControlWidth.Invoke(this);
            System.Drawing.Size clientSize = ControlClientSize.Invoke(this);
            // Half the gap between outer and client width gives one side border, e.g. (816 - 800)
            // / 2 = 8.
            int border = (formWidth - SizeWidth.Invoke(ref clientSize)) / 2;
            int formHeight = ControlHeight.Invoke(this);
            System.Drawing.Size clientSizeForHeight = ControlClientSize.Invoke(this);
            // Outer height minus client height minus both borders leaves the title bar, e.g. 639 -
            // 600 - 16 = 23.
            int titleBar = formHeight - SizeHeight.Invoke(ref clientSizeForHeight) - 2 * border;
            int formLeft = ControlLeft.Invoke(this);
            System.Drawing.Point buttonLocation = ControlLocation.Invoke(historyForwardListButton);
            
            // Treats the button's location as relative to the client area, so the menu opens in
            // screen coordinates just below the forward-list button's left edge.
            ContextMenuStripShow.Invoke(
                          historyForwardMenu,
                          formLeft + PointX.Invoke(ref buttonLocation) + border,
                          ControlTop.Invoke(this) + titleBar + ControlHeight.Invoke(historyForwardListButton) + border
                          );
        }

        private void OpenLatestLeftHistoryItem(object sender, System.EventArgs e) {
            // An empty back menu means there is nothing to open, so the click does nothing.
            if (CollectionCount.Invoke(ToolStripItems.Invoke(historyBackMenu)) == 0) {
                return;
            }
            
            // Item 0 is taken as the latest entry and the original event args are passed on.
            OnMenuItemClick(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyBackMenu), 0), e);
        }

        private void OpenLatestRightHistoryItem(object sender, System.EventArgs e) {
            if (CollectionCount.Invoke(ToolStripItems.Invoke(historyForwardMenu)) == 0) {
                return;
            }
            
            OnMenuItemClick(ToolStripItemCollectionItem.Invoke(ToolStripItems.Invoke(historyForwardMenu), 0), e);
        }

        private void ShowBatchRenameForm(object sender, System.EventArgs e) {
            // Open forms are scanned so that an existing BatchRenameForm is brought to the front
            // instead of a second one being created.
            System.Collections.IEnumerator enumerator = EnumerableGetEnumerator.Invoke(ApplicationOpenForms.Invoke());
            try {
                while (EnumeratorMoveNext.Invoke(enumerator)) {
                    System.Windows.Forms.Form form = (System.Windows.Forms.Form)EnumeratorCurrent.Invoke(enumerator);
                    if (form is BatchRenameForm) {
                        ControlBringToFront.Invoke((BatchRenameForm)form);
                        return;
                    }
                }
            } finally {
                // The finally block disposes the enumerator when it is disposable, including after
                // the early return on a match.
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null) {
                    DisposableDispose.Invoke(disposable);
                }
            }
            
            BatchRenameForm newForm = new BatchRenameForm();
            ControlShow.Invoke(newForm);
        }

        /// <summary>
        /// Sets statusLabel's text and image, with the four busy flags taking precedence over the
        /// plain message.
        /// </summary>
        private void SetStatusMessage(string message, System.Windows.Forms.PictureBox icon) {
            // The flags are checked in this order and the first true one wins. All four flag
            // branches show busyIcon and ignore the icon argument.
            if (isMoving) {
                // A non-empty message is appended after two resource strings; an empty one leaves
                // only the first resource string.
                SetToolStripItemText.Invoke(statusLabel, StringConcat.Invoke(ResourceLookup.GetString(23901), StringCompareNotEqual.Invoke(message, "") ? StringConcat.Invoke(ResourceLookup.GetString(25450), message) : ""));
                SetToolStripItemImage.Invoke(statusLabel, PictureBoxImage.Invoke(busyIcon));
            } else if (isCopying) {
                SetToolStripItemText.Invoke(statusLabel, StringConcat.Invoke(ResourceLookup.GetString(24053), StringCompareNotEqual.Invoke(message, "") ? StringConcat.Invoke(ResourceLookup.GetString(25450), message) : ""));
                SetToolStripItemImage.Invoke(statusLabel, PictureBoxImage.Invoke(busyIcon));
            } else if (isDeleting) {
                SetToolStripItemText.Invoke(statusLabel, StringConcat.Invoke(ResourceLookup.GetString(24460), StringCompareNotEqual.Invoke(message, "") ? StringConcat.Invoke(ResourceLookup.GetString(25450), message) : ""));
                SetToolStripItemImage.Invoke(statusLabel, PictureBoxImage.Invoke(busyIcon));
            } else if (isRenumbering) {
                SetToolStripItemText.Invoke(statusLabel, StringConcat.Invoke(ResourceLookup.GetString(25457), StringCompareNotEqual.Invoke(message, "") ? StringConcat.Invoke(ResourceLookup.GetString(25450), message) : ""));
                SetToolStripItemImage.Invoke(statusLabel, PictureBoxImage.Invoke(busyIcon));
            } else {
                SetToolStripItemText.Invoke(statusLabel, message);
                SetToolStripItemImage.Invoke(statusLabel, PictureBoxImage.Invoke(icon));
            }
            System.Windows.Forms.ToolStripStatusLabel label = statusLabel;
            string text = ToolStripItemText.Invoke(statusLabel);
            char[] trimChars = { ' ', '|' };
            // Leading and trailing spaces and '|' characters are trimmed from whatever text any
            // branch produced.
            SetToolStripItemText.Invoke(label, StringTrim.Invoke(text, trimChars));
        }

        private void OnToolsMenuOpening(object sender, System.EventArgs e) {
            // The saved-index item is disabled when the file at the settings database path plus a
            // resource suffix is missing; this handler never enables it again.
            if (!FileExists.Invoke(StringConcat.Invoke(SettingsDatabasePath.Invoke(SettingsDefault.Invoke()), ResourceLookup.GetString(2303)))) {
                SetToolStripItemEnabled.Invoke(useSavedIndexMenuItem, false);
            }
        }

        private void OnRenumberClick(object sender, System.EventArgs e) {
            // With confirmation enabled, ExitConfirmationForm is shown without blocking and no
            // renumbering starts here; otherwise RenumberFolderPictures(false) runs at once.
            if (SettingsShufflingConfirm.Invoke(SettingsDefault.Invoke())) {
                var confirmationForm = new ExitConfirmationForm();
                ControlShow.Invoke(confirmationForm);
            } else {
                RenumberFolderPictures(false);
            }
        }
    }
}
