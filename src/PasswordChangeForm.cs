using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace App
{
    public sealed class PasswordChangeForm : Form
    {
        #region declarations
        /// <summary>
        /// Static, so failures add up across every instance of this dialog in the process; nothing
        /// in this class resets it.
        /// </summary>
        static int numAttempts = 0;

        private System.ComponentModel.IContainer components = null;
        private TextBox txtFromPath;
        private TextBox txtMoveToPath;
        private Label lblFromPath;
        private Label lblMoveToPath;
        private Button btnPaste;
        private Button btnOK;
        private Button btnCancel;
        #endregion


        #region constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public PasswordChangeForm()
        {
            InitializeComponent();
        }
        #endregion


        #region designer
        /// <summary>
        /// Releases the components used by this window.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls of this window.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtFromPath = new TextBox();
            this.txtMoveToPath = new TextBox();
            this.lblFromPath = new Label();
            this.lblMoveToPath = new Label();
            this.btnPaste = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // txtFromPath
            // 
            this.txtFromPath.Location = new Point(136, 16);
            this.txtFromPath.Name = "txtFromPath";
            this.txtFromPath.Size = new Size(304, 20);
            this.txtFromPath.TabIndex = 0;
            // 
            // txtMoveToPath
            // 
            this.txtMoveToPath.Location = new Point(136, 52);
            this.txtMoveToPath.Multiline = true;
            this.txtMoveToPath.Name = "txtMoveToPath";
            this.txtMoveToPath.Size = new Size(304, 54);
            this.txtMoveToPath.TabIndex = 1;
            // 
            // lblFromPath
            // 
            this.lblFromPath.AutoSize = true;
            this.lblFromPath.Location = new Point(12, 19);
            this.lblFromPath.Name = "lblFromPath";
            this.lblFromPath.Size = new Size(103, 13);
            this.lblFromPath.TabIndex = 2;
            this.lblFromPath.Text = ResourceLookup.GetString(7526);
            // 
            // lblMoveToPath
            // 
            this.lblMoveToPath.AutoSize = true;
            this.lblMoveToPath.Location = new Point(12, 52);
            this.lblMoveToPath.Name = "lblMoveToPath";
            this.lblMoveToPath.Size = new Size(108, 13);
            this.lblMoveToPath.TabIndex = 3;
            this.lblMoveToPath.Text = ResourceLookup.GetString(7569);
            // 
            // btnPaste
            // 
            this.btnPaste.Location = new Point(66, 80);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new Size(64, 26);
            this.btnPaste.TabIndex = 7;
            this.btnPaste.TabStop = false;
            this.btnPaste.Text = ResourceLookup.GetString(7627);
            this.btnPaste.UseVisualStyleBackColor = true;
            this.btnPaste.Click += new EventHandler(this.btnPaste_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(202, 131);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(116, 36);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = ResourceLookup.GetString(7659);
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(324, 131);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(116, 36);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = ResourceLookup.GetString(6435);
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // PasswordChangeForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(457, 183);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnPaste);
            this.Controls.Add(this.lblMoveToPath);
            this.Controls.Add(this.lblFromPath);
            this.Controls.Add(this.txtMoveToPath);
            this.Controls.Add(this.txtFromPath);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "PasswordChangeForm";
            this.Text = ResourceLookup.GetString(7710);
            this.Load += new EventHandler(this.PasswordChangeForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        #region button click handlers
        /// <summary>
        /// Paste the key from the clipboard into the key text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPaste_Click(object sender, EventArgs e)
        {
            // Trimmed so stray whitespace around a copied key does not stay in the box.
            txtMoveToPath.Text = Clipboard.GetText().Trim();
        }

        /// <summary>
        /// Check the entered key against the entered name and store both.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            //does the decoded key match the name; a key that does not decode ("") is wrong whatever the name
            string decoded = CatalogScanner.Decrypt(txtMoveToPath.Text.Trim());
            if (decoded == "" || decoded != txtFromPath.Text.Trim())
            {
                // The check runs before the increment, so the first three wrong keys only clear
                // the field and the fourth closes the dialog.
                if (numAttempts >= 3)
                {
                    DialogResult result = MessageBox.Show("You must select a valid folder path that already exisits.", "ERROR!!!" , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
                //display error
                DialogResult result1 = MessageBox.Show("You must select a valid folder path that already exisits.", "BROWSER MESSAGE" , MessageBoxButtons.OK, MessageBoxIcon.Error);
                //clear text box
                txtMoveToPath.Clear();
                //put the cursor back into the text box
                txtMoveToPath.Focus();
                //increment number of attempts
                numAttempts++;
                return;
            }

            //store the entered values
            SettingsDefault.Invoke().RegisteredName = txtFromPath.Text.Trim();
            // Both values are trimmed, the same form used in the comparison above.
            SettingsDefault.Invoke().RegistrationKey = txtMoveToPath.Text.Trim();
            // Set after the name and key are stored and before the menus of the main windows are
            // refreshed below.
            CatalogScanner.EnableScanning = false;

            //loop through all open windows and refresh their menus.
            foreach (Form f in ApplicationOpenForms.Invoke())
            {
                //see if this is a main window
                if (f is MainForm2)
                {
                    //refresh the window's menu.
                    ((MainForm2)f).InitializeMenuState();
                }
            }

            //display message box
            DialogResult result2 = MessageBox.Show("File(s) move completed.", "FILE OPERATION COMPLETED");
            //close window
            this.Close();
        }

        /// <summary>
        /// Close the window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            //close windows.
            this.Close();
        }
        #endregion

        /// <summary>
        /// Places the window at the mouse position when it opens.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PasswordChangeForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Puts the window's top-left corner at the mouse pointer. If this throws, the
                // catch ignores it and the window keeps its default position.
                this.Location = Cursor.Position;
            }
            catch { }
        }
    }
}
