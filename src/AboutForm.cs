/*
 * An about dialog whose layout is fixed by InitializeComponent, after which the Load handler fills
 * the title, description and version labels from Application properties and ResourceLookup
 * strings. Each link click hands a target to Process.Start, and the Close button or Escape closes
 * the dialog. Failures while setting the title or launching a link are swallowed.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace App
{
    public sealed class AboutForm : Form
    {
        public AboutForm() {
            InitializeComponent();
        }
        #pragma warning disable 0169
		/// <summary>
		/// InitializeComponent never assigns components, so it stays null and Dispose's null check
		/// skips it.
		/// </summary>
		private IContainer components = null;
        private PictureBox pictureBox1 = null;
        private Label label1 = null;
        private Button cmdCancel = null;
        private GroupBox credits = null;
        private LinkLabel urlIconExpLink = null;
        private LinkLabel cdnIconLink = null;
        private LinkLabel urlLink = null;
        private Label versionLabel = null;
        private LinkLabel urlIconEditorLink = null;
        #pragma warning restore 0169
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Only the managed-disposal path touches components; base.Dispose runs in both cases.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            pictureBox1 = new PictureBox();
            label1 = new Label();
            cmdCancel = new Button();
            credits = new GroupBox();
            urlIconEditorLink = new LinkLabel();
            urlIconExpLink = new LinkLabel();
            cdnIconLink = new LinkLabel();
            urlLink = new LinkLabel();
            versionLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            credits.SuspendLayout();
            SuspendLayout();
            pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("picturebox1.image"));
            pictureBox1.Location = new System.Drawing.Point(9, 8);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(133, 115);
            pictureBox1.TabIndex = 0;
            pictureBox1.TabStop = false;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(178, 25);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(254, 63);
            label1.TabIndex = 1;
            label1.Text = "label1";
            cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cmdCancel.Location = new System.Drawing.Point(286, 168);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new System.Drawing.Size(161, 43);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = "Close";
            cmdCancel.UseVisualStyleBackColor = true;
            cmdCancel.Click += cmdCancel_Click;
            credits.Controls.Add(urlIconEditorLink);
            credits.Controls.Add(urlIconExpLink);
            credits.Controls.Add(cdnIconLink);
            credits.Controls.Add(urlLink);
            credits.Location = new System.Drawing.Point(9, 134);
            credits.Name = ResourceLookup.GetString(5055);
            credits.Size = new System.Drawing.Size(192, 84);
            credits.TabIndex = 7;
            credits.TabStop = false;
            credits.Text = "Credits";
            urlIconEditorLink.AutoSize = true;
            urlIconEditorLink.Location = new System.Drawing.Point(7, 63);
            urlIconEditorLink.Name = "URLIconEditorLink";
            urlIconEditorLink.Size = new System.Drawing.Size(120, 13);
            urlIconEditorLink.TabIndex = 10;
            urlIconEditorLink.TabStop = true;
            urlIconEditorLink.Text = "http://www.bptreeview.com";
            urlIconEditorLink.LinkClicked += urlIconEditorLink_LinkClicked;
            urlIconExpLink.AutoSize = true;
            urlIconExpLink.Location = new System.Drawing.Point(7, 48);
            urlIconExpLink.Name = "urlIconExpLink";
            urlIconExpLink.Size = new System.Drawing.Size(109, 13);
            urlIconExpLink.TabIndex = 9;
            urlIconExpLink.TabStop = true;
            urlIconExpLink.Text = "www.icon-experience.com";
            urlIconExpLink.LinkClicked += urlIconExpLink_LinkClicked;
            cdnIconLink.AutoSize = true;
            cdnIconLink.Location = new System.Drawing.Point(7, 34);
            cdnIconLink.Name = "cdnIconLink";
            cdnIconLink.Size = new System.Drawing.Size(171, 13);
            cdnIconLink.TabIndex = 8;
            cdnIconLink.TabStop = true;
            cdnIconLink.Text = "http://www.cdnicons.com/about.html";
            cdnIconLink.LinkClicked += cdnIconLink_LinkClicked;
            urlLink.AutoSize = true;
            urlLink.Location = new System.Drawing.Point(7, 20);
            urlLink.Name = "urlLink";
            urlLink.Size = new System.Drawing.Size(176, 13);
            urlLink.TabIndex = 7;
            urlLink.TabStop = true;
            urlLink.Text = "www.microsoft.com/visualstudio";
            urlLink.LinkClicked += urlLink_LinkClicked;
            versionLabel.Location = new System.Drawing.Point(164, 97);
            versionLabel.Name = "version";
            versionLabel.Size = new System.Drawing.Size(284, 28);
            versionLabel.TabIndex = 8;
            versionLabel.Text = "version";
            versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(460, 225);
            ControlBox = false;
            Controls.Add(versionLabel);
            Controls.Add(credits);
            Controls.Add(cmdCancel);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "PicturesAbout";
            Opacity = 0.9;
            ShowInTaskbar = false;
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            TopMost = true;
            Load += AboutForm_Load;
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            credits.ResumeLayout(false);
            credits.PerformLayout();
            ResumeLayout(false);
        }
		
		#endregion
        
        private void AboutForm_Load(object sender, EventArgs e) {
            try {
                // A failure reading ProductName leaves the default title instead of aborting the
                // rest of Load.
                Text = Application.ProductName;
            }
            catch {
            }
            // The description is a resource prefix, then Application.ProductVersion, then a
            // resource suffix.
            label1.Text = String.Concat(ResourceLookup.GetString(8362), Application.ProductVersion, ResourceLookup.GetString(8437));
            // While scanning is enabled, the version label shows scan progress in place of
            // SettingsDefault.Invoke's text; only one of the two is ever shown.
            if (CatalogScanner.EnableScanning) {
                versionLabel.Text = String.Concat(ResourceLookup.GetString(8518), CatalogScanner.ScanProgress.ToString(), ResourceLookup.GetString(8581));
            }
            else {
                // SettingsDefault.Invoke() is called on every load, and its RegisteredName follows
                // the resource prefix.
                versionLabel.Text = String.Concat(ResourceLookup.GetString(8638), SettingsDefault.Invoke().RegisteredName);
            }
        }
        
        private void cmdCancel_Click(object sender, EventArgs e) {
            // Escape also closes the dialog, because cmdCancel is the form's CancelButton.
            Close();
        }
        
        private void urlLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // A failed launch is swallowed, and the dialog stays open with no message.
                Process.Start("www.microsoft.com/visualstudio");
            }
            catch {
            }
        }
        
        private void cdnIconLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start("http://www.cdnicons.com/about.html");
            }
            catch {
            }
        }
        
        private void urlIconExpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                Process.Start("www.icon-experience.com");
            }
            catch {
            }
        }
        
        private void urlIconEditorLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // The target comes from ResourceLookup.GetString(8876) rather than a literal, so
                // it need not match the link's shown text.
                Process.Start(ResourceLookup.GetString(8876));
            }
            catch {
            }
        }
        
    }
}
