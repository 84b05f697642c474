namespace Telbeno.Lmo.Helper
{
    partial class CustomMessageBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.Cancel = new System.Windows.Forms.Button();
            this.Continue = new System.Windows.Forms.Button();
            this.DonotShowCheckBoxForRake = new System.Windows.Forms.CheckBox();
            this.DonotShowCheckBox = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.pictureIcon = new System.Windows.Forms.PictureBox();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.flowLayoutPanel1.Controls.Add(this.Cancel);
            this.flowLayoutPanel1.Controls.Add(this.Continue);
            this.flowLayoutPanel1.Controls.Add(this.DonotShowCheckBoxForRake);
            this.flowLayoutPanel1.Controls.Add(this.DonotShowCheckBox);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 77);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(486, 40);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // Cancel
            // 
            this.Cancel.FlatAppearance.BorderSize = 0;
            this.Cancel.Location = new System.Drawing.Point(396, 7);
            this.Cancel.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(87, 27);
            this.Cancel.TabIndex = 0;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Continue
            // 
            this.Continue.FlatAppearance.BorderSize = 0;
            this.Continue.Location = new System.Drawing.Point(303, 7);
            this.Continue.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.Continue.Name = "Continue";
            this.Continue.Size = new System.Drawing.Size(87, 27);
            this.Continue.TabIndex = 1;
            this.Continue.Text = "Continue";
            this.Continue.UseVisualStyleBackColor = true;
            this.Continue.Click += new System.EventHandler(this.Continue_Click);
            // 
            // DonotShowCheckBoxForRake
            // 
            this.DonotShowCheckBoxForRake.AutoSize = true;
            this.DonotShowCheckBoxForRake.Location = new System.Drawing.Point(143, 40);
            this.DonotShowCheckBoxForRake.Name = "DonotShowCheckBoxForRake";
            this.DonotShowCheckBoxForRake.Size = new System.Drawing.Size(349, 19);
            this.DonotShowCheckBoxForRake.TabIndex = 3;
            this.DonotShowCheckBoxForRake.Text = " Don't show me this anymore                                                    ";
            this.DonotShowCheckBoxForRake.UseVisualStyleBackColor = true;
            this.DonotShowCheckBoxForRake.Visible = false;
            // 
            // DonotShowCheckBox
            // 
            this.DonotShowCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DonotShowCheckBox.AutoSize = true;
            this.DonotShowCheckBox.Location = new System.Drawing.Point(39, 3);
            this.DonotShowCheckBox.Name = "DonotShowCheckBox";
            this.DonotShowCheckBox.Size = new System.Drawing.Size(258, 31);
            this.DonotShowCheckBox.TabIndex = 3;
            this.DonotShowCheckBox.Text = " Don't show this message again                      ";
            this.DonotShowCheckBox.UseVisualStyleBackColor = true;
            this.DonotShowCheckBox.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.SystemColors.Window;
            this.lblMessage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblMessage.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.lblMessage.Location = new System.Drawing.Point(77, 12);
            this.lblMessage.Margin = new System.Windows.Forms.Padding(0);
            this.lblMessage.MinimumSize = new System.Drawing.Size(400, 54);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMessage.Size = new System.Drawing.Size(400, 54);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "label1";
            // 
            // pictureIcon
            // 
            this.pictureIcon.Location = new System.Drawing.Point(31, 12);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Size = new System.Drawing.Size(43, 54);
            this.pictureIcon.TabIndex = 3;
            this.pictureIcon.TabStop = false;
            // 
            // CustomMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(486, 117);
            this.Controls.Add(this.pictureIcon);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MyMessageBox";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button Continue;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.PictureBox pictureIcon;
        private System.Windows.Forms.CheckBox DonotShowCheckBox;
        private System.Windows.Forms.CheckBox DonotShowCheckBoxForRake;
    }
}
