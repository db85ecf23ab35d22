/*
 * Builds a small centred dialog in code. The constructor creates a label and two buttons, places
 * them at fixed pixel bounds and hooks their Click events. OK hands the work to the open main
 * window and then closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// Asks before the pictures of a gallery folder are renamed and renumbered on disk. OK runs
    /// MainForm2.RenumberFolderPictures(false) on the open main window; Cancel only closes.
    /// </summary>
    public sealed class ExitConfirmationForm : Form
    {
        public ExitConfirmationForm()
        {
            Label messageLabel = new Label();
            Button okButton = new Button();
            Button cancelButton = new Button();

            Text = "Renumber";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // Sized to fit the layout below: the buttons sit at y 52 and are 24 high, so they end
            // at 76 and leave 8 pixels below them.
            ClientSize = new Size(300, 84);

            messageLabel.Text = "Renumber the pictures of this folder?";
            messageLabel.SetBounds(10, 12, 280, 34);
            okButton.Text = "OK";
            okButton.SetBounds(134, 52, 75, 24);
            okButton.Click += OnOkClick;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(215, 52, 75, 24);
            cancelButton.Click += (sender, e) => Close();

            Controls.AddRange(new Control[] { messageLabel, okButton, cancelButton });
            // Enter clicks OK and Escape clicks Cancel, so keyboard use goes through the same
            // handlers.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // If no MainForm2 is open, nothing is renumbered and the dialog still closes.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm2)
                {
                    ((MainForm2)form).RenumberFolderPictures(false);
                    break;
                }
            }
            Close();
        }
    }
}
