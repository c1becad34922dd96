namespace CalibrationLE.Views.Pages
{
    partial class DisplaySelectionPage
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.btnChangeDisplay = new System.Windows.Forms.Button();
			this.lblMyDisplayName = new System.Windows.Forms.Label();
			this.cbDisplayNotToFloor = new System.Windows.Forms.CheckBox();
			this.cbUpsideDown = new System.Windows.Forms.CheckBox();
			this.rbRightStance = new System.Windows.Forms.RadioButton();
			this.rbLeftStance = new System.Windows.Forms.RadioButton();
			this.lblExplainDisplaySelect = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnChangeDisplay
			// 
			this.btnChangeDisplay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.btnChangeDisplay.FlatAppearance.BorderSize = 0;
			this.btnChangeDisplay.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.btnChangeDisplay.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.btnChangeDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnChangeDisplay.Location = new System.Drawing.Point(455, 220);
			this.btnChangeDisplay.Name = "btnChangeDisplay";
			this.btnChangeDisplay.Size = new System.Drawing.Size(200, 32);
			this.btnChangeDisplay.TabIndex = 1;
			this.btnChangeDisplay.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonChangeDisplay_MouseDown);
			this.btnChangeDisplay.MouseEnter += new System.EventHandler(this.buttonChangeDisplay_MouseEnter);
			this.btnChangeDisplay.MouseLeave += new System.EventHandler(this.buttonChangeDisplay_MouseLeave);
			this.btnChangeDisplay.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonChangeDisplay_MouseUp);
			// 
			// lblMyDisplayName
			// 
			this.lblMyDisplayName.AutoSize = true;
			this.lblMyDisplayName.ForeColor = System.Drawing.Color.White;
			this.lblMyDisplayName.Location = new System.Drawing.Point(475, 180);
			this.lblMyDisplayName.Name = "lblMyDisplayName";
			this.lblMyDisplayName.Size = new System.Drawing.Size(87, 12);
			this.lblMyDisplayName.TabIndex = 2;
			this.lblMyDisplayName.Text = "MyDisplayName";
			// 
			// cbDisplayNotToFloor
			// 
			this.cbDisplayNotToFloor.AutoSize = true;
			this.cbDisplayNotToFloor.ForeColor = System.Drawing.Color.White;
			this.cbDisplayNotToFloor.Location = new System.Drawing.Point(475, 270);
			this.cbDisplayNotToFloor.Name = "cbDisplayNotToFloor";
			this.cbDisplayNotToFloor.Size = new System.Drawing.Size(130, 16);
			this.cbDisplayNotToFloor.TabIndex = 5;
			this.cbDisplayNotToFloor.Text = "Display NOT to floor";
			this.cbDisplayNotToFloor.UseVisualStyleBackColor = true;
			// 
			// cbUpsideDown
			// 
			this.cbUpsideDown.AutoSize = true;
			this.cbUpsideDown.ForeColor = System.Drawing.Color.White;
			this.cbUpsideDown.Location = new System.Drawing.Point(475, 310);
			this.cbUpsideDown.Name = "cbUpsideDown";
			this.cbUpsideDown.Size = new System.Drawing.Size(91, 16);
			this.cbUpsideDown.TabIndex = 6;
			this.cbUpsideDown.Text = "Upside Down";
			this.cbUpsideDown.UseVisualStyleBackColor = true;
			this.cbUpsideDown.CheckedChanged += new System.EventHandler(this.cbUpsideDown_CheckedChanged);
			// 
			// rbRightStance
			// 
			this.rbRightStance.AutoSize = true;
			this.rbRightStance.Checked = true;
			this.rbRightStance.Location = new System.Drawing.Point(0, 60);
			this.rbRightStance.Name = "rbRightStance";
			this.rbRightStance.Size = new System.Drawing.Size(88, 16);
			this.rbRightStance.TabIndex = 1;
			this.rbRightStance.TabStop = true;
			this.rbRightStance.Text = "Right stance";
			this.rbRightStance.UseVisualStyleBackColor = true;
			this.rbRightStance.CheckedChanged += new System.EventHandler(this.rbRightStance_CheckedChanged);
			// 
			// rbLeftStance
			// 
			this.rbLeftStance.AutoSize = true;
			this.rbLeftStance.Location = new System.Drawing.Point(0, 20);
			this.rbLeftStance.Name = "rbLeftStance";
			this.rbLeftStance.Size = new System.Drawing.Size(81, 16);
			this.rbLeftStance.TabIndex = 0;
			this.rbLeftStance.Text = "Left stance";
			this.rbLeftStance.UseVisualStyleBackColor = true;
			// 
			// lblExplainDisplaySelect
			// 
			this.lblExplainDisplaySelect.Location = new System.Drawing.Point(40, 30);
			this.lblExplainDisplaySelect.Name = "lblExplainDisplaySelect";
			this.lblExplainDisplaySelect.Size = new System.Drawing.Size(340, 300);
			this.lblExplainDisplaySelect.TabIndex = 8;
			this.lblExplainDisplaySelect.Text = "label1";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbRightStance);
			this.panel1.Controls.Add(this.rbLeftStance);
			this.panel1.Location = new System.Drawing.Point(475, 42);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(194, 106);
			this.panel1.TabIndex = 9;
			// 
			// DisplaySelectionPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lblExplainDisplaySelect);
			this.Controls.Add(this.cbUpsideDown);
			this.Controls.Add(this.cbDisplayNotToFloor);
			this.Controls.Add(this.lblMyDisplayName);
			this.Controls.Add(this.btnChangeDisplay);
			this.DoubleBuffered = true;
			this.Name = "DisplaySelectionPage";
			this.Size = new System.Drawing.Size(720, 370);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

		#endregion
		private System.Windows.Forms.Button btnChangeDisplay;
        private System.Windows.Forms.Label lblMyDisplayName;
        private System.Windows.Forms.CheckBox cbDisplayNotToFloor;
        private System.Windows.Forms.CheckBox cbUpsideDown;
        private System.Windows.Forms.RadioButton rbRightStance;
        private System.Windows.Forms.RadioButton rbLeftStance;
        private System.Windows.Forms.Label lblExplainDisplaySelect;
        private System.Windows.Forms.Panel panel1;
    }
}
