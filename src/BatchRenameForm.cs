/*
 * A settings window that loads stored preferences into its controls when it opens, works out the
 * index and graphics folders, and shows either a first-run layout or the normal options layout.
 * OnFormLoad counts the entries in CatalogScanner.LibraryFolders and sets severalFavorites, and
 * OnBrowseLibraryClick reads that flag to pick its behavior. With one folder or none, the browse
 * button opens a folder picker, and the picked folder replaces the whole shared list. With several
 * folders, the button instead brings an open PictureBrowserForm to the front, or opens a new one.
 * Clicks on the two view labels are passed on to their matching radio buttons.
 */
namespace App
{
    public sealed partial class BatchRenameForm : global::System.Windows.Forms.Form
    {
        /// <summary>
        /// Set to true only in OnFormLoad, when LibraryFolders holds more than one entry, and
        /// nothing shown here clears it. While it is true, the browse button opens a picture
        /// browser instead of a folder picker.
        /// </summary>
        private bool severalFavorites;
        /// <summary>
        /// Holds the titles-only view setting as it was when the form loaded, taken from the same
        /// value that picks the view radio button.
        /// </summary>
        private bool previousTitlesOnly;
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.TabControl mainTabs;
        private global::System.Windows.Forms.TabPage pageFolders;
        private global::System.Windows.Forms.TabPage pageSetup;
        private global::System.Windows.Forms.Button runButton;
        private global::System.Windows.Forms.Button closeOptionsButton;
        private global::System.Windows.Forms.PictureBox logoLeft;
        private global::System.Windows.Forms.PictureBox logoRight;
        private global::System.Windows.Forms.RadioButton fullViewRadio;
        private global::System.Windows.Forms.Label fullViewLabel;
        private global::System.Windows.Forms.Label titlesOnlyLabel;
        private global::System.Windows.Forms.RadioButton titlesOnlyRadio;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesTop;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorTop;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorBottom;
        private global::System.Windows.Forms.Label labelStatus;
        private global::System.Windows.Forms.Button browseLibraryButton;
        private global::System.Windows.Forms.FolderBrowserDialog folderDialog;
        private global::System.Windows.Forms.TabPage pageOptions;
        private global::System.Windows.Forms.GroupBox groupDisplay;
        private global::System.Windows.Forms.CheckBox shuffleGalleriesCheck;
        private global::System.Windows.Forms.CheckBox shuffleTitlesCheck;
        private global::System.Windows.Forms.CheckBox randomPictureCheck;
        private global::System.Windows.Forms.GroupBox groupIndexFolder;
        private global::System.Windows.Forms.Label indexFolderLabel;
        private global::System.Windows.Forms.Button browseIndexButton;
        private global::System.Windows.Forms.TabPage pageLabels;
        private global::System.Windows.Forms.GroupBox groupName;
        private global::System.Windows.Forms.Button renamePictureButton;
        private global::System.Windows.Forms.Button addPictureButton;
        private global::System.Windows.Forms.Button deletePictureButton;
        private global::System.Windows.Forms.TextBox nameBox;
        private global::System.Windows.Forms.PictureBox previewBox;
        private global::System.Windows.Forms.LinkLabel linkWebsite;
        private global::System.Windows.Forms.Label labelTitle;
        private global::System.Windows.Forms.Label labelFooter;
        private global::System.Windows.Forms.ListView fileList;
        private global::System.Windows.Forms.ImageList imageIcons;
        private global::System.Windows.Forms.OpenFileDialog fileDialog;
        private global::System.Windows.Forms.GroupBox groupGraphicsFolder;
        private global::System.Windows.Forms.Button browseGraphicsButton;
        private global::System.Windows.Forms.Label graphicsFolderLabel;
        private global::System.Windows.Forms.CheckBox openAtStartCheck;
        private global::System.Windows.Forms.ToolTip tooltip;
        private global::System.Windows.Forms.Button restoreButton;
        private global::System.Windows.Forms.GroupBox groupSpeed;
        private global::System.Windows.Forms.Label labelSpeed;
        private global::System.Windows.Forms.RadioButton slowRadio;
        private global::System.Windows.Forms.RadioButton mediumRadio;
        private global::System.Windows.Forms.RadioButton fastRadio;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesSpeed;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorSpeed;
        private global::System.Windows.Forms.CheckBox cyclePreviewsCheck;
        private global::System.Windows.Forms.CheckBox confirmDeleteCheck;
        private global::System.Windows.Forms.CheckBox confirmShuffleCheck;
        private global::Microsoft.VisualBasic.PowerPacks.ShapeContainer shapesFooter;
        private global::Microsoft.VisualBasic.PowerPacks.LineShape separatorFooter;
        /// <summary>
        /// Ordinal comparison that ignores case, for matching paths.
        /// </summary>
        private global::System.StringComparison pathComparison = global::System.StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// Only builds the controls here. Settings are read into them later, in OnFormLoad.
        /// </summary>
        public BatchRenameForm()
        {
            this.InitializeControls();
        }

        /// <summary>
        /// Lets a click on a label's text select its radio button. The sender's Name is compared
        /// with the Name of each label, so the handler expects a Label as sender. A label that
        /// matches neither name does nothing.
        /// </summary>
        private void OnViewLabelClick(object sender, global::System.EventArgs e)
        {
            if (StringCompareEqual.Invoke(ControlName.Invoke((global::System.Windows.Forms.Label)sender), ControlName.Invoke(this.fullViewLabel)))
            {
                SetRadioButtonChecked.Invoke(this.fullViewRadio, true);
                return;
            }
            if (StringCompareEqual.Invoke(ControlName.Invoke((global::System.Windows.Forms.Label)sender), ControlName.Invoke(this.titlesOnlyLabel)))
            {
                SetRadioButtonChecked.Invoke(this.titlesOnlyRadio, true);
            }
        }

        /// <summary>
        /// Closes the form without saving anything itself.
        /// </summary>
        private void OnCloseClick(object sender, global::System.EventArgs e)
        {
            FormClose.Invoke(this);
        }

        /// <summary>
        /// Refills an empty status label with string 1424. OnFormLoad shows the same text when no
        /// library folder is registered, so the label is not left blank.
        /// </summary>
        private void OnStatusCheck(object sender, global::System.EventArgs e)
        {
            if (StringCompareEqual.Invoke(ControlText.Invoke(this.labelStatus), ""))
            {
                SetControlText.Invoke(this.labelStatus, ResourceLookup.GetString(1424));
            }
        }

        /// <summary>
        /// Has two modes set by severalFavorites: picture browser when several folders are
        /// registered, otherwise a folder picker whose choice becomes the only library folder.
        /// </summary>
        private void OnBrowseLibraryClick(object sender, global::System.EventArgs e)
        {
            if (this.severalFavorites)
            {
                // Walks the application's open forms and stops at the first PictureBrowserForm it
                // finds.
                global::System.Collections.IEnumerator openForms = EnumerableGetEnumerator.Invoke(ApplicationOpenForms.Invoke());
                try
                {
                    while (EnumeratorMoveNext.Invoke(openForms))
                    {
                        global::System.Windows.Forms.Form form = (global::System.Windows.Forms.Form)EnumeratorCurrent.Invoke(openForms);
                        if (form is global::App.PictureBrowserForm)
                        {
                            // Returning here means a browser that is already open is reused and no
                            // second one is created.
                            ControlBringToFront.Invoke((global::App.PictureBrowserForm)form);
                            return;
                        }
                    }
                }
                finally
                {
                    // Disposes the enumerator when it supports IDisposable, as a foreach loop
                    // would, even when the loop returns early.
                    global::System.IDisposable disposable = openForms as global::System.IDisposable;
                    if (disposable != null)
                    {
                        DisposableDispose.Invoke(disposable);
                    }
                }
                // No browser is open, so a new one is shown without blocking this form.
                global::App.PictureBrowserForm browser = new global::App.PictureBrowserForm();
                ControlShow.Invoke(browser);
                return;
            }

            SetFolderBrowserDialogDescription.Invoke(this.folderDialog, ResourceLookup.GetString(1549));
            // A cancelled dialog or an empty path leaves the list and the status label unchanged.
            if (FolderBrowserDialogShowDialog.Invoke(this.folderDialog) == global::System.Windows.Forms.DialogResult.Cancel || StringCompareEqual.Invoke(FolderBrowserDialogSelectedPath.Invoke(this.folderDialog), ""))
            {
                return;
            }

            // The same separator goes into entry.Code and into the status text, so the two always
            // match. It is empty when the chosen path already ends with
            // string 1586.
            string separator = !StringEndsWith.Invoke(FolderBrowserDialogSelectedPath.Invoke(this.folderDialog), ResourceLookup.GetString(1586)) ? ResourceLookup.GetString(1586) : "";
            global::App.CatalogScanner.DriveEntry entry = default(global::App.CatalogScanner.DriveEntry);
            entry.Code = StringConcat.Invoke(FolderBrowserDialogSelectedPath.Invoke(this.folderDialog), separator);
            // The drive label is looked up from the raw picked path, before the separator is
            // added. The entry is marked available without any further check.
            entry.Name = global::App.CatalogScanner.GetDriveLabel(FolderBrowserDialogSelectedPath.Invoke(this.folderDialog));
            entry.IsAvailable = true;
            // The list is cleared before the new entry is added, so the chosen folder replaces every
            // earlier one.
            ListClear.Invoke(global::App.CatalogScanner.LibraryFolders);
            ListAdd.Invoke(global::App.CatalogScanner.LibraryFolders, entry);
            SetControlText.Invoke(this.labelStatus, StringConcat.Invoke(FolderBrowserDialogSelectedPath.Invoke(this.folderDialog), separator));
        }

        /// <summary>
        /// Applies the settings to the controls in a set order: library status, then folders, then
        /// saving, then options, then the file list, then the choice of tabs.
        /// </summary>
        private void OnFormLoad(object sender, global::System.EventArgs e)
        {
            // A failure while setting the icon is ignored, so the rest of loading still runs.
            try
            {
                SetFormIcon.Invoke(this, ResourcesAppIcon.Invoke());
            }
            catch
            {
            }
            // The three count checks cannot overlap. Zero shows string 1424, one shows that
            // entry's Code, and two or more show string 1589, relabel the browse button and set
            // severalFavorites.
            if (ListCount.Invoke(global::App.CatalogScanner.LibraryFolders) == 0)
            {
                SetControlText.Invoke(this.labelStatus, ResourceLookup.GetString(1424));
            }
            if (ListCount.Invoke(global::App.CatalogScanner.LibraryFolders) == 1)
            {
                global::App.CatalogScanner.DriveEntry firstEntry = ListItem.Invoke(global::App.CatalogScanner.LibraryFolders, 0);
                SetControlText.Invoke(this.labelStatus, firstEntry.Code);
            }
            if (ListCount.Invoke(global::App.CatalogScanner.LibraryFolders) > 1)
            {
                SetControlText.Invoke(this.labelStatus, ResourceLookup.GetString(1589));
                SetControlText.Invoke(this.browseLibraryButton, ResourceLookup.GetString(1660));
                this.severalFavorites = true;
            }
            // This must come before indexFolderLabel is filled, so the label shows the replaced
            // value.
            if (!DirectoryExists.Invoke(SettingsDatabasePath.Invoke(SettingsDefault.Invoke())))
            {
                // When the stored index folder does not exist, the startup path plus string 1586
                // is stored in its place. Unlike the graphics folder below, this directory is not
                // created.
                SetSettingsDatabasePath.Invoke(SettingsDefault.Invoke(), StringConcat.Invoke(ApplicationStartupPath.Invoke(), ResourceLookup.GetString(1586)));
            }
            SetControlText.Invoke(this.indexFolderLabel, SettingsDatabasePath.Invoke(SettingsDefault.Invoke()));
            string workFolder;
            // When no folder is stored, one is built from the program folder and string 1695,
            // created if the check fails, and stored before graphicsFolderLabel reads it back.
            if (StringCompareEqual.Invoke(SettingsGraphicsLocation.Invoke(SettingsDefault.Invoke()), ""))
            {
                workFolder = StringConcat.Invoke(ApplicationStartupPath.Invoke(), ResourceLookup.GetString(1695));
                if (!DirectoryExists.Invoke(workFolder))
                {
                    DirectoryCreateDirectory.Invoke(workFolder);
                }
                SetSettingsGraphicsLocation.Invoke(SettingsDefault.Invoke(), workFolder);
            }
            SetControlText.Invoke(this.graphicsFolderLabel, SettingsGraphicsLocation.Invoke(SettingsDefault.Invoke()));
            // The settings are saved here, before the options below are read.
            SettingsSave.Invoke(SettingsDefault.Invoke());
            // previousTitlesOnly and the radio choice come from the same value: true checks
            // titlesOnlyRadio, false checks fullViewRadio.
            this.previousTitlesOnly = SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke());
            if (SettingsTitlesOnlyView.Invoke(SettingsDefault.Invoke()))
            {
                SetRadioButtonChecked.Invoke(this.titlesOnlyRadio, true);
            }
            else
            {
                SetRadioButtonChecked.Invoke(this.fullViewRadio, true);
            }
            // Each check box shows one stored setting directly. Nothing in this method writes the
            // check boxes back to the settings.
            SetCheckBoxChecked.Invoke(this.shuffleTitlesCheck, SettingsRandomizeTitles.Invoke(SettingsDefault.Invoke()));
            SetCheckBoxChecked.Invoke(this.shuffleGalleriesCheck, SettingsRandomizeGalleries.Invoke(SettingsDefault.Invoke()));
            SetCheckBoxChecked.Invoke(this.confirmShuffleCheck, SettingsShufflingConfirm.Invoke(SettingsDefault.Invoke()));
            SetCheckBoxChecked.Invoke(this.randomPictureCheck, SettingsShowRandomImage.Invoke(SettingsDefault.Invoke()));
            SetCheckBoxChecked.Invoke(this.confirmDeleteCheck, SettingsDeleteConfirmation.Invoke(SettingsDefault.Invoke()));
            SetCheckBoxChecked.Invoke(this.openAtStartCheck, SettingsOpenStart.Invoke(SettingsDefault.Invoke()));
            // One stored value drives four controls. Zero leaves cyclePreviewsCheck unchecked and no
            // speed radio set. One to three check cyclePreviewsCheck and the matching radio; for
            // example, 2 checks mediumRadio. Any other nonzero value checks cyclePreviewsCheck but no
            // radio.
            SetCheckBoxChecked.Invoke(this.cyclePreviewsCheck, !(SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 0));
            SetRadioButtonChecked.Invoke(this.fastRadio, SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 1);
            SetRadioButtonChecked.Invoke(this.mediumRadio, SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 2);
            SetRadioButtonChecked.Invoke(this.slowRadio, SettingsScrolling.Invoke(SettingsDefault.Invoke()) == 3);
            // The single column is sized to the list's width minus 21. For example, a list 300
            // wide gets a column 279 wide.
            global::System.Windows.Forms.ColumnHeader column = NewColumnHeader.Invoke();
            SetColumnHeaderText.Invoke(column, ResourceLookup.GetString(1716));
            SetColumnHeaderWidth.Invoke(column, ControlWidth.Invoke(this.fileList) - 21);
            ColumnHeaderCollectionAdd.Invoke(ListViewColumns.Invoke(this.fileList), column);
            // Images are loaded from the label text that was just set, so the folder used is the
            // resolved one, including any default created above.
            this.LoadImages(ControlText.Invoke(this.graphicsFolderLabel));
            // The restore button is enabled only when some names are excluded. Otherwise it keeps
            // its design-time state.
            if (ListCount.Invoke(global::App.CatalogScanner.ExcludedNames) > 0)
            {
                SetControlEnabled.Invoke(this.restoreButton, true);
            }
            // On the first run the Options tab is removed and the method returns, leaving the tab
            // index untouched. Otherwise the first-run Setup tab is removed and the index is set to 1.
            if (SettingsFirstTimeRun.Invoke(SettingsDefault.Invoke()))
            {
                // The first-run layout relabels the run button, disables and hides the close
                // button, and retitles the window.
                SetControlText.Invoke(this.runButton, ResourceLookup.GetString(1743));
                SetControlEnabled.Invoke(this.closeOptionsButton, false);
                SetControlVisible.Invoke(this.closeOptionsButton, false);
                SetControlText.Invoke(this, ResourceLookup.GetString(1758));
                DisposableDispose.Invoke(this.pageOptions);
                return;
            }
            // Disposing a tab page takes it out of the tab control. The selected index 1 therefore
            // counts the pages that remain after the removal.
            DisposableDispose.Invoke(this.pageSetup);
            SetTabControlSelectedIndex.Invoke(this.mainTabs, 1);
        }
    }
}
