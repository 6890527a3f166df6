namespace ALMUninstaller
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.installationsListBox = new System.Windows.Forms.CheckedListBox();
            this.fullCleanupCheckBox = new System.Windows.Forms.CheckBox();
            this.uninstallButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // installationsListBox
            // 
            this.installationsListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.installationsListBox.CheckOnClick = true;
            this.installationsListBox.HorizontalScrollbar = true;
            this.installationsListBox.Location = new System.Drawing.Point(12, 12);
            this.installationsListBox.Name = "installationsListBox";
            this.installationsListBox.Size = new System.Drawing.Size(560, 229);
            this.installationsListBox.TabIndex = 0;
            // 
            // fullCleanupCheckBox
            // 
            this.fullCleanupCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.fullCleanupCheckBox.AutoSize = true;
            this.fullCleanupCheckBox.Location = new System.Drawing.Point(12, 255);
            this.fullCleanupCheckBox.Name = "fullCleanupCheckBox";
            this.fullCleanupCheckBox.Size = new System.Drawing.Size(84, 17);
            this.fullCleanupCheckBox.TabIndex = 1;
            this.fullCleanupCheckBox.Text = "Full cleanup";
            this.fullCleanupCheckBox.UseVisualStyleBackColor = true;
            // 
            // uninstallButton
            // 
            this.uninstallButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uninstallButton.Location = new System.Drawing.Point(497, 251);
            this.uninstallButton.Name = "uninstallButton";
            this.uninstallButton.Size = new System.Drawing.Size(75, 23);
            this.uninstallButton.TabIndex = 2;
            this.uninstallButton.Text = "Uninstall";
            this.uninstallButton.UseVisualStyleBackColor = true;
            this.uninstallButton.Click += new System.EventHandler(this.uninstallButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 286);
            this.Controls.Add(this.installationsListBox);
            this.Controls.Add(this.fullCleanupCheckBox);
            this.Controls.Add(this.uninstallButton);
            this.Name = "MainForm";
            this.Text = "Uninstaller";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckedListBox installationsListBox;
        private System.Windows.Forms.CheckBox fullCleanupCheckBox;
        private System.Windows.Forms.Button uninstallButton;
    }
}
