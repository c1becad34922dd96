/*
 * Projector calibration wizard page that keeps no calibration state apart from label text:
 * PaperSize, Rotation and FieldOfView read and write lblPaperSize, lblRotation and lblRatio. The
 * enlarge, shrink, clockwise and anticlockwise buttons report press and release as separate events
 * instead of clicks. The A4 and Letter radio buttons forward every CheckedChanged, so all
 * adjustment logic lies with subscribers. The mouse handlers swap all four buttons among one
 * shared ROTATE image set, and SetTextToDisplay fills every caption from the current language.
 */
using CalibrationLE.Interfaces.Views;
using FOCUSLE.Model;
using FOCUSLE.Util;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalibrationLE.Views.Pages
{
    public partial class ProjectorCalibrationPage : UserControl, IProjectorCalibrationView, IWizardPageView
    {
        /// <summary>
        /// Filled by SetStdButtonImage before any BtnInitialSetting call reads its ROTATE entry;
        /// indexed by casting a BtnImageID to int.
        /// </summary>
        private Image[] imgStdBtn = new Image[Enum.GetValues(typeof(BtnImage.TYPE)).Length];

        public ProjectorCalibrationPage()
        {
            InitializeComponent();
            BtnImage.SetStdButtonImage(imgStdBtn);
            BtnImage.BtnInitialSetting(btnEnlarge, imgStdBtn[(int)BtnImage.BtnImageID.ROTATE]);
            BtnImage.BtnInitialSetting(btnShrink, imgStdBtn[(int)BtnImage.BtnImageID.ROTATE]);
            BtnImage.BtnInitialSetting(btnClockwise, imgStdBtn[(int)BtnImage.BtnImageID.ROTATE]);
            BtnImage.BtnInitialSetting(btnAnticlock, imgStdBtn[(int)BtnImage.BtnImageID.ROTATE]);
        }

        /// <summary>
        /// Pass-through to the label, which the designer starts at A4 to match the checked rbA4.
        /// Setting it does not move the radio buttons, and checking them does not change it.
        /// </summary>
        public string PaperSize
        {
            get
            {
                return lblPaperSize.Text;
            }
            set
            {
                lblPaperSize.Text = value;
            }
        }

        /// <summary>
        /// Kept only as label text, so the getter parses it with int.Parse. It throws
        /// FormatException while the label still holds its designer text, before any set. Example:
        /// setting -3 stores "-3", which reads back as -3.
        /// </summary>
        public int Rotation
        {
            get
            {
                return int.Parse(lblRotation.Text);
            }
            set
            {
                lblRotation.Text = value.ToString();
            }
        }

        /// <summary>
        /// Same text round trip as Rotation, on lblRatio.
        /// </summary>
        public int FieldOfView
        {
            get
            {
                return int.Parse(lblRatio.Text);
            }
            set
            {
                lblRatio.Text = value.ToString();
            }
        }

        /// <summary>
        /// None of the four buttons has a Click handler; these Down/Up pairs let subscribers act
        /// for as long as a button is held.
        /// </summary>
        public event EventHandler EnlargeButtonMouseDown;
        public event EventHandler EnlargeButtonMouseUp;
        public event EventHandler ShrinkButtonMouseDown;
        public event EventHandler ShrinkButtonMouseUp;
        public event EventHandler ClockwiseButtonMouseDown;
        public event EventHandler ClockwiseButtonMouseUp;
        public event EventHandler CounterclockwiseButtonMouseDown;
        public event EventHandler CounterclockwiseButtonMouseUp;
        public event EventHandler A4Clicked;
        public event EventHandler LetterClicked;
        public void ShowError(string message)
        {
            // Off the UI thread the box is shown through Invoke, which blocks the caller until it
            // is closed.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() =>
                {
                    MessageBox.Show(this,
                          message,
                          AppCommon.AppName,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Error
                        );
                }));
            }
            else
            {
                MessageBox.Show(this,
                      message,
                      AppCommon.AppName,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error
                    );
            }
        }

        /// <summary>
        /// The pressed image is set before the event is raised, so the button already looks pressed
        /// while subscribers run. MouseUp goes back to plain ROTATE rather than the hover image,
        /// even if the pointer is still over the button. The other three buttons follow the same
        /// pattern.
        /// </summary>
        private void BtnEnlarge_MouseDown(object sender, MouseEventArgs e)
        {
            btnEnlarge.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_P];
            EnlargeButtonMouseDown?.Invoke(sender, e);
        }

        private void btnEnlarge_MouseEnter(object sender, EventArgs e)
        {
            btnEnlarge.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_I];
        }

        private void btnEnlarge_MouseLeave(object sender, EventArgs e)
        {
            btnEnlarge.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
        }

        private void BtnEnlarge_MouseUp(object sender, MouseEventArgs e)
        {
            btnEnlarge.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
            EnlargeButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnShrink_MouseDown(object sender, MouseEventArgs e)
        {
            btnShrink.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_P];
            ShrinkButtonMouseDown?.Invoke(sender, e);
        }

        private void btnShrink_MouseEnter(object sender, EventArgs e)
        {
            btnShrink.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_I];
        }

        private void btnShrink_MouseLeave(object sender, EventArgs e)
        {
            btnShrink.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
        }

        private void BtnShrink_MouseUp(object sender, MouseEventArgs e)
        {
            btnShrink.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
            ShrinkButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnClockwise_MouseDown(object sender, MouseEventArgs e)
        {
            btnClockwise.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_P];
            ClockwiseButtonMouseDown?.Invoke(sender, e);
        }

        private void btnClockwise_MouseEnter(object sender, EventArgs e)
        {
            btnClockwise.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_I];
        }

        private void btnClockwise_MouseLeave(object sender, EventArgs e)
        {
            btnClockwise.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
        }

        private void BtnClockwise_MouseUp(object sender, MouseEventArgs e)
        {
            btnClockwise.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
            ClockwiseButtonMouseUp?.Invoke(sender, e);
        }

        private void BtnAnticlock_MouseDown(object sender, MouseEventArgs e)
        {
            btnAnticlock.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_P];
            // The control is named btnAnticlock but raises the Counterclockwise events.
            CounterclockwiseButtonMouseDown?.Invoke(sender, e);
        }

        private void btnAnticlock_MouseEnter(object sender, EventArgs e)
        {
            btnAnticlock.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE_I];
        }

        private void btnAnticlock_MouseLeave(object sender, EventArgs e)
        {
            btnAnticlock.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
        }

        private void BtnAnticlock_MouseUp(object sender, MouseEventArgs e)
        {
            btnAnticlock.Image = imgStdBtn[(int)BtnImage.BtnImageID.ROTATE];
            CounterclockwiseButtonMouseUp?.Invoke(sender, e);
        }

        /// <summary>
        /// CheckedChanged fires on unchecking too, so switching from A4 to Letter raises both
        /// A4Clicked and LetterClicked. Subscribers must read which button is checked rather than
        /// trust the event name.
        /// </summary>
        private void RbA4_CheckedChanged(object sender, EventArgs e)
        {
            A4Clicked?.Invoke(sender, e);
        }

        private void RbLetter_CheckedChanged(object sender, EventArgs e)
        {
            LetterClicked?.Invoke(sender, e);
        }

        public void SetTextToDisplay()
        {
            // Only the page's direct children are visited. rbA4 and rbLetter sit inside groupBox1,
            // so they are reached only if SetFontStyle descends into child controls.
            foreach (Control ctl in this.Controls)
            {
                FontSetting.SetFontStyle(ctl, LanguageManager.Instance.CurrentLanguage);
            }

            labelBlueFrame.Text = LanguageManager.Instance.GetString("CALIB_ANNOUNCE_BLUEFRAME");

            groupBox1.Text = LanguageManager.Instance.GetString("CALIB_ANNOUNCE_PAPER");
            rbA4.Text = LanguageManager.Instance.GetString("CALIB_PAPER_SIZE_A4");
            rbLetter.Text = LanguageManager.Instance.GetString("CALIB_PAPER_SIZE_LETTER");
            btnEnlarge.Text = LanguageManager.Instance.GetString("CALIB_SQUARE_ENLARGE");
            btnShrink.Text = LanguageManager.Instance.GetString("CALIB_SQUARE_SHRINK");

            labelBaseLine.Text = LanguageManager.Instance.GetString("CALIB_ANNOUNCE_BASELINE");
            btnClockwise.Text = LanguageManager.Instance.GetString("CALIB_BASELINE_CLOCKWIZE");
            btnAnticlock.Text = LanguageManager.Instance.GetString("CALIB_BASELINE_ANTICLOCK");

            // Runs after the four button captions are set and passes them as format arguments 0 to
            // 3, in the order Enlarge, Shrink, Clockwise, Anticlockwise.
            lblExplainProjectorCalib.Text = string.Format(LanguageManager.Instance.GetString("CALIB_PROJECTERCALIB_EXPLAIN"),
                btnEnlarge.Text, btnShrink.Text, btnClockwise.Text, btnAnticlock.Text);
            lblExplainProjectorCalib.ForeColor = FontSetting.BlackTextColor;
            // Set after the SetFontStyle loop, so this 14-point size wins for the explanation
            // label.
            lblExplainProjectorCalib.Font = new Font(lblExplainProjectorCalib.Font.FontFamily, 14);
        }
    }
}
