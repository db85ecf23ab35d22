namespace App
{
    public sealed partial class FolderSelectionForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FolderSelectionForm));
            this.removeButton = new System.Windows.Forms.Button();
            this.addButton = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.secondaryListView = new System.Windows.Forms.ListView();
            this.primaryListView = new System.Windows.Forms.ListView();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.removeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.removeButton.Image = (System.Drawing.Image)resources.GetObject(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28116));
            this.removeButton.Location = new System.Drawing.Point(96, 223);
            this.removeButton.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28147);
            this.removeButton.Size = new System.Drawing.Size(85, 45);
            this.removeButton.TabIndex = 1;
            this.removeButton.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28166);
            this.removeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.removeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(removeButton_Click);
            this.addButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.addButton.Image = (System.Drawing.Image)resources.GetObject(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(9959));
            this.addButton.Location = new System.Drawing.Point(6, 223);
            this.addButton.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(9984);
            this.addButton.Size = new System.Drawing.Size(85, 45);
            this.addButton.TabIndex = 0;
            this.addButton.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28109);
            this.addButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.addButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(addButton_Click);
            this.secondaryListView.CheckBoxes = true;
            this.secondaryListView.HideSelection = false;
            this.secondaryListView.Location = new System.Drawing.Point(6, 127);
            this.secondaryListView.MultiSelect = false;
            this.secondaryListView.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(10180);
            this.secondaryListView.ShowItemToolTips = true;
            this.secondaryListView.Size = new System.Drawing.Size(268, 90);
            this.secondaryListView.TabIndex = 12;
            this.secondaryListView.UseCompatibleStateImageBehavior = false;
            this.secondaryListView.View = System.Windows.Forms.View.Details;
            this.secondaryListView.Visible = false;
            this.secondaryListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(secondaryListView_ColumnWidthChanged);
            this.secondaryListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(listView_ColumnWidthChanging);
            this.secondaryListView.Click += new System.EventHandler(secondaryListView_Click);
            this.secondaryListView.KeyDown += new System.Windows.Forms.KeyEventHandler(listView_KeyDown);
            this.primaryListView.CheckBoxes = true;
            this.primaryListView.HideSelection = false;
            this.primaryListView.Location = new System.Drawing.Point(6, 5);
            this.primaryListView.MultiSelect = false;
            this.primaryListView.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(10163);
            this.primaryListView.ShowItemToolTips = true;
            this.primaryListView.Size = new System.Drawing.Size(268, 212);
            this.primaryListView.TabIndex = 2;
            this.primaryListView.UseCompatibleStateImageBehavior = false;
            this.primaryListView.View = System.Windows.Forms.View.Details;
            this.primaryListView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(primaryListView_ColumnWidthChanged);
            this.primaryListView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(listView_ColumnWidthChanging);
            this.primaryListView.Click += new System.EventHandler(primaryListView_Click);
            this.primaryListView.KeyDown += new System.Windows.Forms.KeyEventHandler(listView_KeyDown);
            this.saveButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.saveButton.Image = (System.Drawing.Image)resources.GetObject(ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28179));
            this.saveButton.Location = new System.Drawing.Point(186, 223);
            this.saveButton.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28208);
            this.saveButton.Size = new System.Drawing.Size(88, 45);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(10239);
            this.saveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.saveButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(saveButton_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(280, 271);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.primaryListView);
            this.Controls.Add(this.secondaryListView);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(286, 295);
            this.MinimumSize = new System.Drawing.Size(286, 295);
            this.Name = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28311);
            this.Text = ResourceLookup.c6e7530401f5ffbd6d2ab50e292c5f955(28338);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(FolderSelectionForm_FormClosing);
            this.Load += new System.EventHandler(FolderSelectionForm_Load);
            this.ResumeLayout(false);
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ListView secondaryListView;
        private System.Windows.Forms.ListView primaryListView;
        private System.Windows.Forms.Button saveButton;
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
    }
}
