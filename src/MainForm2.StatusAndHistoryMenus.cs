namespace App {
    public sealed partial class MainForm2 : System.Windows.Forms.Form {

        private void ShowRightHistoryMenu(object sender, System.EventArgs e) {
            int formWidth = ScreenMetrics.Get(this);
            System.Drawing.Size clientSize = InternalHolder19.Get(this);
            // Half the difference between formWidth and the client width is taken as one side
            // border, e.g. 816 and 800 give 8.
            int border = (formWidth - SizeWidth.Get(ref clientSize)) / 2;
            int formHeight = ClientHeightGetter.Get(this);
            System.Drawing.Size clientSizeForHeight = InternalHolder19.Get(this);
            // Whatever height is left after the client height and two borders is taken as the
            // title bar, e.g. 639 - 600 - 16 = 23.
            int titleBar = formHeight - ServiceHolder098.Get(ref clientSizeForHeight) - 2 * border;
            int formLeft = InternalHolder21.Get(this);
            System.Drawing.Point buttonLocation = ControlLocationGetter.Invoke(historyForwardListButton);
            
            // The menu goes at the button's x plus the form's left edge and border, and just below
            // the button's bottom edge.
            MenuPositioner.Invoke(
                          historyForwardMenu,
                          formLeft + InstanceHolder107.Get(ref buttonLocation) + border,
                          FormHeightGetter.Get(this) + titleBar + ClientHeightGetter.Invoke(historyForwardListButton) + border
                          );
        }

        private void OpenLatestLeftHistoryItem(object sender, System.EventArgs e) {
            // An empty menu returns here, so item 0 is never read from an empty list.
            if (CountReader2.Invoke(InstanceHolder149.Invoke(historyBackMenu)) == 0) {
                return;
            }
            
            OnMenuItemClick(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyBackMenu), 0), e);
        }

        private void OpenLatestRightHistoryItem(object sender, System.EventArgs e) {
            if (CountReader2.Invoke(InstanceHolder149.Invoke(historyForwardMenu)) == 0) {
                return;
            }
            
            OnMenuItemClick(ProtectedHolder48.Invoke(InstanceHolder149.Invoke(historyForwardMenu), 0), e);
        }

        private void ShowBatchRenameForm(object sender, System.EventArgs e) {
            // Any enumerator that is IDisposable is disposed in the finally block, including on
            // the early return.
            System.Collections.IEnumerator enumerator = Enumerators.Invoke(InternalHolder115.Get());
            try {
                while (EnumeratorMoveNextChecker.Invoke(enumerator)) {
                    System.Windows.Forms.Form form = (System.Windows.Forms.Form)EnumeratorCurrent.Invoke(enumerator);
                    // Only the first BatchRenameForm found is handled, and no second one is
                    // created while one is open.
                    if (form is BatchRenameForm) {
                        ServiceHolder090.Invoke((BatchRenameForm)form);
                        return;
                    }
                }
            } finally {
                System.IDisposable disposable = enumerator as System.IDisposable;
                if (disposable != null) {
                    ContainerDisposer.Invoke(disposable);
                }
            }
            
            BatchRenameForm newForm = new BatchRenameForm();
            AppRunner.Invoke(newForm);
        }

        private void SetStatusMessage(string message, System.Windows.Forms.PictureBox icon) {
            // The flags are checked in this order and the first true one wins. All four flag
            // branches show LoadingIcon and ignore the icon argument.
            if (isModeOne) {
                InstanceHolder120.Invoke(statusLabel, ServiceHolder117.Get(ResourceLookup.GetString(23901), StringChecker.Get(message, "") ? ServiceHolder117.Get(ResourceLookup.GetString(25450), message) : ""));
                ProtectedHolder111.Invoke(statusLabel, ProtectedHolder131.Invoke(LoadingIcon));
            } else if (isModeTwo) {
                InstanceHolder120.Invoke(statusLabel, ServiceHolder117.Get(ResourceLookup.GetString(24053), StringChecker.Get(message, "") ? ServiceHolder117.Get(ResourceLookup.GetString(25450), message) : ""));
                ProtectedHolder111.Invoke(statusLabel, ProtectedHolder131.Invoke(LoadingIcon));
            } else if (confirmDelete) {
                InstanceHolder120.Invoke(statusLabel, ServiceHolder117.Get(ResourceLookup.GetString(24460), StringChecker.Get(message, "") ? ServiceHolder117.Get(ResourceLookup.GetString(25450), message) : ""));
                ProtectedHolder111.Invoke(statusLabel, ProtectedHolder131.Invoke(LoadingIcon));
            } else if (enableUndo) {
                InstanceHolder120.Invoke(statusLabel, ServiceHolder117.Get(ResourceLookup.GetString(25457), StringChecker.Get(message, "") ? ServiceHolder117.Get(ResourceLookup.GetString(25450), message) : ""));
                ProtectedHolder111.Invoke(statusLabel, ProtectedHolder131.Invoke(LoadingIcon));
            } else {
                InstanceHolder120.Invoke(statusLabel, message);
                ProtectedHolder111.Invoke(statusLabel, ProtectedHolder131.Invoke(icon));
            }
            System.Windows.Forms.ToolStripStatusLabel label = statusLabel;
            string text = ServiceHolder071.Invoke(statusLabel);
            // Spaces and '|' are stripped from both ends of the text, whichever branch set it.
            char[] trimChars = { ' ', '|' };
            InstanceHolder120.Invoke(label, InstanceHolder024.Invoke(text, trimChars));
        }

        private void UpdateMenuItemChecked(object sender, System.EventArgs e) {
            // This only clears the check and never sets it.
            if (!InstanceHolder049.Get(ServiceHolder117.Get(ServiceHolder041.Invoke(AppHost.Get()), ResourceLookup.GetString(2303)))) {
                ServiceHolder040.Invoke(useSavedIndexMenuItem, false);
            }
        }

        private void OnRenumberSortedClick(object sender, System.EventArgs e) {
            if (ProtectedHolder106.Invoke(AppHost.Get())) {
                var confirmationForm = new ExitConfirmationForm();
                AppRunner.Invoke(confirmationForm);
            } else {
                RenumberFolderPictures(false);
            }
        }
    }
}
