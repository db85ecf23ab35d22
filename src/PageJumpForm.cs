/*
 * Shows a small fixed dialog with a numeric box for the percentage, a % label, and OK and Cancel
 * buttons. The box starts from the saved setting; OK writes it back and resets the first open
 * MainForm2, while Cancel closes without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App
{
    /// <summary>
    /// The custom thumbnail size: a percentage of 434 pixels kept in Settings.Resolution (1..255,
    /// since the size code casts it to byte). OK saves it and makes the open MainForm2 switch to
    /// the custom size.
    /// </summary>
    public sealed class PageJumpForm : Form
    {
        private readonly NumericUpDown percentBox = new NumericUpDown();

        public PageJumpForm()
        {
            Label percentLabel = new Label();
            Button okButton = new Button();
            Button cancelButton = new Button();

            Text = "Thumbnail size";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(200, 74);

            percentBox.Minimum = 1;
            percentBox.Maximum = 255;
            // Clamping keeps a saved value outside 1..255 from making the assignment throw; a
            // stored 0 shows as 1 and 300 as 255.
            percentBox.Value = Math.Max(1, Math.Min(255, PictureBrowser.Properties.Settings.Default.Resolution));
            percentBox.SetBounds(10, 12, 80, 20);
            percentLabel.Text = "%";
            percentLabel.SetBounds(94, 14, 30, 20);
            okButton.Text = "OK";
            okButton.SetBounds(34, 42, 75, 24);
            okButton.Click += OnOkClick;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(115, 42, 75, 24);
            cancelButton.Click += (sender, e) => Close();

            Controls.AddRange(new Control[] { percentBox, percentLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // With the box's default of no decimal places, the cast loses nothing.
            PictureBrowser.Properties.Settings.Default.Resolution = (int)percentBox.Value;
            PictureBrowser.Properties.Settings.Default.Save();
            // If no MainForm2 is open, the new size is still saved and no view is reset.
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm2)
                {
                    ((MainForm2)form).ResetView();
                    break;
                }
            }
            Close();
        }
    }
}
