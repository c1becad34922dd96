namespace CalibrationLE.Views.Pages
{
    partial class ExtDeviceSelectionPage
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
            this.lbDevices = new System.Windows.Forms.ListBox();
            this.btnRescan = new System.Windows.Forms.Button();
            this.lblExplainDeviceSelect = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbDevices
            // 
            this.lbDevices.FormattingEnabled = true;
            this.lbDevices.ItemHeight = 12;
            this.lbDevices.Location = new System.Drawing.Point(475, 42);
            this.lbDevices.Name = "lbDevices";
            this.lbDevices.Size = new System.Drawing.Size(200, 148);
            this.lbDevices.TabIndex = 0;
            this.lbDevices.SelectedIndexChanged += new System.EventHandler(this.LbDevices_SelectedIndexChanged);
            // 
            // btnRescan
            // 
            this.btnRescan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnRescan.FlatAppearance.BorderSize = 0;
            this.btnRescan.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnRescan.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnRescan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRescan.Location = new System.Drawing.Point(455, 200);
            this.btnRescan.Name = "btnRescan";
            this.btnRescan.Size = new System.Drawing.Size(240, 32);
            this.btnRescan.TabIndex = 7;
            this.btnRescan.UseVisualStyleBackColor = true;
            this.btnRescan.Click += new System.EventHandler(this.BtnRescan_Click);
            this.btnRescan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnRescan_MouseDown);
            this.btnRescan.MouseEnter += new System.EventHandler(this.btnRescan_MouseEnter);
            this.btnRescan.MouseLeave += new System.EventHandler(this.btnRescan_MouseLeave);
            this.btnRescan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnRescan_MouseUp);
            // 
            // lblExplainDeviceSelect
            // 
            this.lblExplainDeviceSelect.Location = new System.Drawing.Point(40, 30);
            this.lblExplainDeviceSelect.Name = "lblExplainDeviceSelect";
            this.lblExplainDeviceSelect.Size = new System.Drawing.Size(340, 300);
            this.lblExplainDeviceSelect.TabIndex = 8;
            // 
            // ExtDeviceSelectionPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblExplainDeviceSelect);
            this.Controls.Add(this.btnRescan);
            this.Controls.Add(this.lbDevices);
            this.Name = "ExtDeviceSelectionPage";
            this.Size = new System.Drawing.Size(720, 370);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox lbDevices;
        private System.Windows.Forms.Button btnRescan;
        private System.Windows.Forms.Label lblExplainDeviceSelect;
    }
}
