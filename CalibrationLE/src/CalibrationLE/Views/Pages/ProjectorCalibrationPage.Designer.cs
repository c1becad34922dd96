namespace CalibrationLE.Views.Pages
{
    partial class ProjectorCalibrationPage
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
            this.btnClockwise = new System.Windows.Forms.Button();
            this.btnAnticlock = new System.Windows.Forms.Button();
            this.btnEnlarge = new System.Windows.Forms.Button();
            this.btnShrink = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbLetter = new System.Windows.Forms.RadioButton();
            this.rbA4 = new System.Windows.Forms.RadioButton();
            this.lblRatio = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.labelBlueFrame = new System.Windows.Forms.Label();
            this.labelBaseLine = new System.Windows.Forms.Label();
            this.lblExplainProjectorCalib = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClockwise
            // 
            this.btnClockwise.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnClockwise.FlatAppearance.BorderSize = 0;
            this.btnClockwise.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnClockwise.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnClockwise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClockwise.Location = new System.Drawing.Point(570, 290);
            this.btnClockwise.Name = "btnClockwise";
            this.btnClockwise.Size = new System.Drawing.Size(120, 32);
            this.btnClockwise.TabIndex = 10;
            this.btnClockwise.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnClockwise_MouseDown);
            this.btnClockwise.MouseEnter += new System.EventHandler(this.btnClockwise_MouseEnter);
            this.btnClockwise.MouseLeave += new System.EventHandler(this.btnClockwise_MouseLeave);
            this.btnClockwise.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnClockwise_MouseUp);
            // 
            // btnAnticlock
            // 
            this.btnAnticlock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAnticlock.FlatAppearance.BorderSize = 0;
            this.btnAnticlock.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAnticlock.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAnticlock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAnticlock.Location = new System.Drawing.Point(430, 290);
            this.btnAnticlock.Name = "btnAnticlock";
            this.btnAnticlock.Size = new System.Drawing.Size(120, 32);
            this.btnAnticlock.TabIndex = 11;
            this.btnAnticlock.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnAnticlock_MouseDown);
            this.btnAnticlock.MouseEnter += new System.EventHandler(this.btnAnticlock_MouseEnter);
            this.btnAnticlock.MouseLeave += new System.EventHandler(this.btnAnticlock_MouseLeave);
            this.btnAnticlock.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnAnticlock_MouseUp);
            // 
            // btnEnlarge
            // 
            this.btnEnlarge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnEnlarge.FlatAppearance.BorderSize = 0;
            this.btnEnlarge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnEnlarge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnEnlarge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEnlarge.Location = new System.Drawing.Point(430, 160);
            this.btnEnlarge.Name = "btnEnlarge";
            this.btnEnlarge.Size = new System.Drawing.Size(120, 32);
            this.btnEnlarge.TabIndex = 12;
            this.btnEnlarge.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnEnlarge_MouseDown);
            this.btnEnlarge.MouseEnter += new System.EventHandler(this.btnEnlarge_MouseEnter);
            this.btnEnlarge.MouseLeave += new System.EventHandler(this.btnEnlarge_MouseLeave);
            this.btnEnlarge.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnEnlarge_MouseUp);
            // 
            // btnShrink
            // 
            this.btnShrink.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnShrink.FlatAppearance.BorderSize = 0;
            this.btnShrink.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnShrink.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnShrink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShrink.Location = new System.Drawing.Point(570, 160);
            this.btnShrink.Name = "btnShrink";
            this.btnShrink.Size = new System.Drawing.Size(120, 32);
            this.btnShrink.TabIndex = 13;
            this.btnShrink.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BtnShrink_MouseDown);
            this.btnShrink.MouseEnter += new System.EventHandler(this.btnShrink_MouseEnter);
            this.btnShrink.MouseLeave += new System.EventHandler(this.btnShrink_MouseLeave);
            this.btnShrink.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BtnShrink_MouseUp);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.rbLetter);
            this.groupBox1.Controls.Add(this.rbA4);
            this.groupBox1.Location = new System.Drawing.Point(475, 50);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 100);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Paper Size";
            // 
            // rbLetter
            // 
            this.rbLetter.AutoSize = true;
            this.rbLetter.Location = new System.Drawing.Point(20, 60);
            this.rbLetter.Name = "rbLetter";
            this.rbLetter.Size = new System.Drawing.Size(65, 16);
            this.rbLetter.TabIndex = 1;
            this.rbLetter.TabStop = true;
            this.rbLetter.Text = "LETTER";
            this.rbLetter.UseVisualStyleBackColor = true;
            this.rbLetter.CheckedChanged += new System.EventHandler(this.RbLetter_CheckedChanged);
            // 
            // rbA4
            // 
            this.rbA4.AutoSize = true;
            this.rbA4.Checked = true;
            this.rbA4.Location = new System.Drawing.Point(20, 30);
            this.rbA4.Name = "rbA4";
            this.rbA4.Size = new System.Drawing.Size(37, 16);
            this.rbA4.TabIndex = 0;
            this.rbA4.TabStop = true;
            this.rbA4.Text = "A4";
            this.rbA4.UseVisualStyleBackColor = true;
            this.rbA4.CheckedChanged += new System.EventHandler(this.RbA4_CheckedChanged);
            // 
            // lblRatio
            // 
            this.lblRatio.AutoSize = true;
            this.lblRatio.ForeColor = System.Drawing.Color.White;
            this.lblRatio.Location = new System.Drawing.Point(758, 34);
            this.lblRatio.Name = "lblRatio";
            this.lblRatio.Size = new System.Drawing.Size(35, 12);
            this.lblRatio.TabIndex = 16;
            this.lblRatio.Text = "label1";
            // 
            // lblRotation
            // 
            this.lblRotation.AutoSize = true;
            this.lblRotation.ForeColor = System.Drawing.Color.White;
            this.lblRotation.Location = new System.Drawing.Point(758, 69);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(35, 12);
            this.lblRotation.TabIndex = 17;
            this.lblRotation.Text = "label1";
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.AutoSize = true;
            this.lblPaperSize.ForeColor = System.Drawing.Color.White;
            this.lblPaperSize.Location = new System.Drawing.Point(758, 96);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(19, 12);
            this.lblPaperSize.TabIndex = 21;
            this.lblPaperSize.Text = "A4";
            // 
            // labelBlueFrame
            // 
            this.labelBlueFrame.AutoSize = true;
            this.labelBlueFrame.ForeColor = System.Drawing.Color.White;
            this.labelBlueFrame.Location = new System.Drawing.Point(758, 138);
            this.labelBlueFrame.Name = "labelBlueFrame";
            this.labelBlueFrame.Size = new System.Drawing.Size(44, 12);
            this.labelBlueFrame.TabIndex = 22;
            this.labelBlueFrame.Text = "labelBF";
            // 
            // labelBaseLine
            // 
            this.labelBaseLine.AutoSize = true;
            this.labelBaseLine.ForeColor = System.Drawing.Color.White;
            this.labelBaseLine.Location = new System.Drawing.Point(450, 250);
            this.labelBaseLine.Name = "labelBaseLine";
            this.labelBaseLine.Size = new System.Drawing.Size(0, 12);
            this.labelBaseLine.TabIndex = 23;
            // 
            // lblExplainProjectorCalib
            // 
            this.lblExplainProjectorCalib.Location = new System.Drawing.Point(40, 30);
            this.lblExplainProjectorCalib.Name = "lblExplainProjectorCalib";
            this.lblExplainProjectorCalib.Size = new System.Drawing.Size(340, 330);
            this.lblExplainProjectorCalib.TabIndex = 24;
            this.lblExplainProjectorCalib.Text = "label1";
            // 
            // ProjectorCalibrationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblExplainProjectorCalib);
            this.Controls.Add(this.labelBaseLine);
            this.Controls.Add(this.labelBlueFrame);
            this.Controls.Add(this.lblPaperSize);
            this.Controls.Add(this.lblRotation);
            this.Controls.Add(this.lblRatio);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnShrink);
            this.Controls.Add(this.btnEnlarge);
            this.Controls.Add(this.btnAnticlock);
            this.Controls.Add(this.btnClockwise);
            this.DoubleBuffered = true;
            this.Name = "ProjectorCalibrationPage";
            this.Size = new System.Drawing.Size(720, 380);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClockwise;
        private System.Windows.Forms.Button btnAnticlock;
        private System.Windows.Forms.Button btnEnlarge;
        private System.Windows.Forms.Button btnShrink;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbLetter;
        private System.Windows.Forms.RadioButton rbA4;
        private System.Windows.Forms.Label lblRatio;
        private System.Windows.Forms.Label lblRotation;
        private System.Windows.Forms.Label lblPaperSize;
        private System.Windows.Forms.Label labelBlueFrame;
        private System.Windows.Forms.Label labelBaseLine;
        private System.Windows.Forms.Label lblExplainProjectorCalib;
    }
}
