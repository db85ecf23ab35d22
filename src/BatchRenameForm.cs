namespace App
{
    public sealed partial class BatchRenameForm : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Set only in OnFormLoad, when more than one favourite exists.
        /// </summary>
        private bool multipleSelected;
        private bool hasChanged;
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.TabControl mainTabs;
        private global::System.Windows.Forms.TabPage pageWelcome;
        private global::System.Windows.Forms.TabPage pageOptions;
        private global::System.Windows.Forms.Button runButton;
        private global::System.Windows.Forms.Button buttonNext;
        private global::System.Windows.Forms.PictureBox logoLeft;
        private global::System.Windows.Forms.PictureBox logoRight;
        private global::System.Windows.Forms.RadioButton fitRadio;
        private global::System.Windows.Forms.Label labelAcceptLink;
        private global::System.Windows.Forms.Label labelDeclineLink;
        private global::System.Windows.Forms.RadioButton radioAccept;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesTop;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorTop;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorBottom;
        private global::System.Windows.Forms.Label labelStatus;
        private global::System.Windows.Forms.Button buttonCancel;
        private global::System.Windows.Forms.FolderBrowserDialog folderDialog;
        private global::System.Windows.Forms.TabPage pageInstall;
        private global::System.Windows.Forms.GroupBox groupComponents;
        private global::System.Windows.Forms.CheckBox checkShortcutDesktop;
        private global::System.Windows.Forms.CheckBox captionCheck;
        private global::System.Windows.Forms.CheckBox borderCheck;
        private global::System.Windows.Forms.GroupBox groupSummary;
        private global::System.Windows.Forms.Label labelPathValue;
        private global::System.Windows.Forms.Button buttonRefreshPath;
        private global::System.Windows.Forms.TabPage pageComplete;
        private global::System.Windows.Forms.GroupBox groupPath;
        private global::System.Windows.Forms.Button buttonBack;
        private global::System.Windows.Forms.Button buttonInstall;
        private global::System.Windows.Forms.Button buttonExit;
        private global::System.Windows.Forms.TextBox pathBox;
        private global::System.Windows.Forms.PictureBox previewBox;
        private global::System.Windows.Forms.LinkLabel linkWebsite;
        private global::System.Windows.Forms.Label labelTitle;
        private global::System.Windows.Forms.Label labelFooter;
        private global::System.Windows.Forms.ListView fileList;
        private global::System.Windows.Forms.ImageList imageIcons;
        private global::System.Windows.Forms.OpenFileDialog fileDialog;
        private global::System.Windows.Forms.GroupBox groupFiles;
        private global::System.Windows.Forms.Button buttonRefresh;
        private global::System.Windows.Forms.Label folderLabel;
        private global::System.Windows.Forms.CheckBox checkLaunchOnExit;
        private global::System.Windows.Forms.ToolTip tooltip;
        private global::System.Windows.Forms.Button actionButton;
        private global::System.Windows.Forms.GroupBox groupMode;
        private global::System.Windows.Forms.Label labelMode;
        private global::System.Windows.Forms.RadioButton radioModeThree;
        private global::System.Windows.Forms.RadioButton radioModeTwo;
        private global::System.Windows.Forms.RadioButton radioModeOne;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesMode;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorMode;
        private global::System.Windows.Forms.CheckBox checkOptionA;
        private global::System.Windows.Forms.CheckBox checkOptionB;
        private global::System.Windows.Forms.CheckBox checkOptionC;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesFooter;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorFooter;
        private global::System.StringComparison pathComparison = global::System.StringComparison.OrdinalIgnoreCase;

        public BatchRenameForm()
        {
            this.InitializeControls();
        }

        private void OnAcceptLinkClick(object sender, global::System.EventArgs e)
        {
            // Both link labels share this handler, and the sender is told apart by comparing it
            // with each label. The cast means only a Label may be wired to it.
            if (ServiceHolder115.Invoke(ButtonHeight.Invoke((global::System.Windows.Forms.Label)sender), ButtonHeight.Invoke(this.labelAcceptLink)))
            {
                CheckedSetter.Invoke(this.fitRadio, true);
                return;
            }
            if (ServiceHolder115.Invoke(ButtonHeight.Invoke((global::System.Windows.Forms.Label)sender), ButtonHeight.Invoke(this.labelDeclineLink)))
            {
                CheckedSetter.Invoke(this.radioAccept, true);
            }
        }

        private void OnHelpClick(object sender, global::System.EventArgs e)
        {
            ServiceHolder123.Invoke(this);
        }

        private void OnStatusCheck(object sender, global::System.EventArgs e)
        {
            // This fills an empty status with the same text OnFormLoad uses when there are no
            // favourites.
            if (ServiceHolder115.Invoke(ProtectedHolder86.Invoke(this.labelStatus), ""))
            {
                ServiceHolder048.Invoke(this.labelStatus, ResourceLookup.GetString(1424));
            }
        }

        private void OnBrowseClick(object sender, global::System.EventArgs e)
        {
            // When more than one favourite exists, this button no longer picks a folder. It brings
            // the first open PictureBrowserForm found forward and returns, and creates a new
            // viewer only when none is open.
            if (this.multipleSelected)
            {
                global::System.Collections.IEnumerator openForms = Enumerators.Invoke(InternalHolder115.Invoke());
                try
                {
                    while (EnumeratorMoveNextChecker.Invoke(openForms))
                    {
                        global::System.Windows.Forms.Form form = (global::System.Windows.Forms.Form)EnumeratorCurrent.Invoke(openForms);
                        if (form is global::App.PictureBrowserForm)
                        {
                            ServiceHolder090.Invoke((global::App.PictureBrowserForm)form);
                            return;
                        }
                    }
                }
                finally
                {
                    // This runs even after the early return above, so the enumerator is released
                    // on every path.
                    global::System.IDisposable disposable = openForms as global::System.IDisposable;
                    if (disposable != null)
                    {
                        ContainerDisposer.Invoke(disposable);
                    }
                }
                global::App.PictureBrowserForm browser = new global::App.PictureBrowserForm();
                AppRunner.Invoke(browser);
                return;
            }

            DialogText.Invoke(this.folderDialog, ResourceLookup.GetString(1549));
            // A cancelled dialog or an empty selection leaves the favourites and the status text
            // unchanged.
            if (FolderDialogPrompt.Invoke(this.folderDialog) == global::System.Windows.Forms.DialogResult.Cancel || ServiceHolder115.Invoke(FolderPicker.Invoke(this.folderDialog), ""))
            {
                return;
            }

            // The same separator goes into entry.Code and into the status text, so the two always
            // match. It is empty when the chosen path already passes InstanceHolder059 with
            // resource 1586.
            string separator = !InstanceHolder059.Invoke(FolderPicker.Invoke(this.folderDialog), ResourceLookup.GetString(1586)) ? ResourceLookup.GetString(1586) : "";
            // The fields are assigned right after default, so DriveEntry must be a value type; a
            // null reference would throw here.
            global::App.CatalogScanner.DriveEntry entry = default(global::App.CatalogScanner.DriveEntry);
            entry.Code = ServiceHolder117.Invoke(FolderPicker.Invoke(this.folderDialog), separator);
            entry.Name = global::App.CatalogScanner.GetDriveLabel(FolderPicker.Invoke(this.folderDialog));
            entry.IsDrive = true;
            // This runs on the list before the new entry is added, so the entry always comes after
            // whatever this call leaves.
            ServiceHolder022.Invoke(global::App.CatalogScanner.FavoriteEntries);
            EntryListAdder.Invoke(global::App.CatalogScanner.FavoriteEntries, entry);
            ServiceHolder048.Invoke(this.labelStatus, ServiceHolder117.Invoke(FolderPicker.Invoke(this.folderDialog), separator));
        }

        private void OnFormLoad(object sender, global::System.EventArgs e)
        {
            // Any failure is swallowed so the dialog still opens.
            try
            {
                InternalHolder113.Invoke(this, InstanceHolder121.Invoke());
            }
            catch
            {
            }
            // The three count checks are mutually exclusive: none, exactly one, or more than one.
            if (ServiceHolder001.Invoke(global::App.CatalogScanner.FavoriteEntries) == 0)
            {
                ServiceHolder048.Invoke(this.labelStatus, ResourceLookup.GetString(1424));
            }
            if (ServiceHolder001.Invoke(global::App.CatalogScanner.FavoriteEntries) == 1)
            {
                global::System.Windows.Forms.Label statusLabel = this.labelStatus;
                global::App.CatalogScanner.DriveEntry firstEntry = ShortcutAccessor.Invoke(global::App.CatalogScanner.FavoriteEntries, 0);
                ServiceHolder048.Invoke(statusLabel, firstEntry.Code);
            }
            if (ServiceHolder001.Invoke(global::App.CatalogScanner.FavoriteEntries) > 1)
            {
                ServiceHolder048.Invoke(this.labelStatus, ResourceLookup.GetString(1589));
                ServiceHolder048.Invoke(this.buttonCancel, ResourceLookup.GetString(1660));
                this.multipleSelected = true;
            }
            // This must come before labelPathValue is filled, so the label shows the replaced
            // value.
            if (!InternalHolder36.Invoke(ServiceHolder041.Invoke(AppHost.Invoke())))
            {
                ProtectedHolder75.Invoke(AppHost.Invoke(), ServiceHolder117.Invoke(InternalHolder129.Invoke(), ResourceLookup.GetString(1586)));
            }
            ServiceHolder048.Invoke(this.labelPathValue, ServiceHolder041.Invoke(AppHost.Invoke()));
            string workFolder;
            // When no folder is stored, one is built from InternalHolder129 and resource 1695,
            // created if the check fails, and stored before folderLabel reads it back.
            if (ServiceHolder115.Invoke(ControlRoot.Invoke(AppHost.Invoke()), ""))
            {
                workFolder = ServiceHolder117.Invoke(InternalHolder129.Invoke(), ResourceLookup.GetString(1695));
                if (!InternalHolder36.Invoke(workFolder))
                {
                    InternalHolder117.Invoke(workFolder);
                }
                ServiceHolder057.Invoke(AppHost.Invoke(), workFolder);
            }
            ServiceHolder048.Invoke(this.folderLabel, ControlRoot.Invoke(AppHost.Invoke()));
            // This runs before every option read below, so they see whatever it leaves.
            InstanceHolder086.Invoke(AppHost.Invoke());
            // hasChanged and the radio choice come from the same value: true checks radioAccept,
            // false checks fitRadio.
            this.hasChanged = BooleanNegator.Invoke(AppHost.Invoke());
            if (BooleanNegator.Invoke(AppHost.Invoke()))
            {
                CheckedSetter.Invoke(this.radioAccept, true);
            }
            else
            {
                CheckedSetter.Invoke(this.fitRadio, true);
            }
            CheckBoxSetter.Invoke(this.captionCheck, ServiceHolder082.Invoke(AppHost.Invoke()));
            CheckBoxSetter.Invoke(this.checkShortcutDesktop, ProtectedHolder33.Invoke(AppHost.Invoke()));
            CheckBoxSetter.Invoke(this.checkOptionC, InstanceHolder073.Invoke(AppHost.Invoke()));
            CheckBoxSetter.Invoke(this.borderCheck, ImageValidator.Invoke(AppHost.Invoke()));
            CheckBoxSetter.Invoke(this.checkOptionB, ServiceHolder119.Invoke(AppHost.Invoke()));
            CheckBoxSetter.Invoke(this.checkLaunchOnExit, LaunchOnExitReader.Invoke(AppHost.Invoke()));
            // One stored value drives four controls. Zero leaves checkOptionA unchecked and no
            // mode radio set. One to three check checkOptionA and the matching radio; for example,
            // 2 checks radioModeTwo. Any other nonzero value checks checkOptionA but no radio.
            CheckBoxSetter.Invoke(this.checkOptionA, !(ArgumentIndexReader.Invoke(AppHost.Invoke()) == 0));
            CheckedSetter.Invoke(this.radioModeOne, ArgumentIndexReader.Invoke(AppHost.Invoke()) == 1);
            CheckedSetter.Invoke(this.radioModeTwo, ArgumentIndexReader.Invoke(AppHost.Invoke()) == 2);
            CheckedSetter.Invoke(this.radioModeThree, ArgumentIndexReader.Invoke(AppHost.Invoke()) == 3);
            global::System.Windows.Forms.ColumnHeader column = ColumnHeaderFactory.Invoke();
            ProtectedHolder76.Invoke(column, ResourceLookup.GetString(1716));
            // The column is 21 narrower than the measured value; for example, 300 gives 279.
            InstanceHolder065.Invoke(column, ScreenMetrics.Invoke(this.fileList) - 21);
            ColumnAdder.Invoke(ColumnsAccessor.Invoke(this.fileList), column);
            // The images are loaded from the label's value, so the label must be set first.
            this.LoadImages(ProtectedHolder86.Invoke(this.folderLabel));
            // The button is only ever enabled here, never disabled.
            if (ListCounter.Invoke(global::App.CatalogScanner.ExcludedNames) > 0)
            {
                ControlEnabler2.Invoke(this.actionButton, true);
            }
            // When this holds, the method returns with pageInstall and leaves the tab index
            // untouched. Otherwise pageOptions is used and the index is set to 1.
            if (LicenseChecker.Invoke(AppHost.Invoke()))
            {
                ServiceHolder048.Invoke(this.runButton, ResourceLookup.GetString(1743));
                ControlEnabler2.Invoke(this.buttonNext, false);
                ControlVisibility.Invoke(this.buttonNext, false);
                ServiceHolder048.Invoke(this, ResourceLookup.GetString(1758));
                ServiceHolder024.Invoke(this.pageInstall);
                return;
            }
            ServiceHolder024.Invoke(this.pageOptions);
            ProtectedHolder109.Invoke(this.mainTabs, 1);
        }
    }
}
