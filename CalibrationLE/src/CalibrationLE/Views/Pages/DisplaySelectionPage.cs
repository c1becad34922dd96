/*
 * A wizard page where the user checks which display the calibration window is on and sets floor
 * projection, upside-down mode and stance. It exposes that state as properties mapped onto its
 * controls. It forwards control events as its own `ChangeClicked`, `UpsideDownChanged` and
 * `StanceChanged` events, so a presenter can react without touching the controls. The
 * change-display button swaps its image and text colour with mouse state. `SetTextToDisplay` and
 * `SetButtonExplanation` fill in localized text from the current language.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CalibrationLE.Views.Pages;
using FOCUSLE.Util;
using FOCUSLE.Model;

namespace CalibrationLE.Views.Pages
{
	public partial class DisplaySelectionPage : UserControl, IDisplaySelectionView, IWizardPageView
	{
		#region メンバ変数
		/// <summary>
		/// There is one slot per `BtnImage.TYPE` value, indexed by casting the enum.
		/// `SetLongButtonImage` fills the array in the constructor.
		/// </summary>
		private Image[] imgLongBtn = new Image[Enum.GetValues(typeof(BtnImage.TYPE)).Length];
		private ToolTip tip = new ToolTip();

		#endregion

		public DisplaySelectionPage()
		{
			InitializeComponent();

			BtnImage.SetLongButtonImage(imgLongBtn);
			BtnImage.BtnInitialSetting(btnChangeDisplay, imgLongBtn[(int)BtnImage.TYPE.Normal]);
		}

		public string MyDisplayName
		{ 
			get
			{
				// Takes the screen containing the centre of this control in screen coordinates. It
				// also writes the name to the label as a side effect of reading.
				var disp = Screen.FromPoint(this.PointToScreen(new Point(this.Width / 2, this.Height / 2)));
				lblMyDisplayName.Text = disp.DeviceName;
				return disp.DeviceName;
			}
		}

		public bool IsFloorProjection
		{
			get
			{
				// The checkbox has the inverse meaning, so a checked "not to floor" box means
				// false here.
				return !cbDisplayNotToFloor.Checked;
			}
			set
			{
				cbDisplayNotToFloor.Checked = !value;
			}
		}

		public bool UpsideDown
		{
			get
			{
				return cbUpsideDown.Checked;
			}
			set
			{
				cbUpsideDown.Checked = value;
			}
		}

		public bool RightStance
		{
			get
			{
				return rbRightStance.Checked;
			}
			set
			{
				// Setting the checkbox state from code raises `CheckedChanged`, which also raises
				// `StanceChanged`.
				rbRightStance.Checked = value;
				rbLeftStance.Checked = !value;
			}
		}

		public event EventHandler ChangeClicked;
		public event EventHandler UpsideDownChanged;
		public event EventHandler StanceChanged;

		#region メソッド
		public void ShowError(string message)
		{
			// Calls from a worker thread are marshalled to the UI thread with a blocking `Invoke`
			// before the box is shown.
			if (InvokeRequired)
			{
				Invoke((Action)(() => MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error)));
			}
			else
			{
				MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

        #region ボタンイベント
        private void buttonChangeDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            btnChangeDisplay.Image = imgLongBtn[(int)BtnImage.TYPE.Pressed];
            btnChangeDisplay.ForeColor = FontSetting.BlackTextColor;
        }
        private void buttonChangeDisplay_MouseEnter(object sender, EventArgs e)
        {
            btnChangeDisplay.Image = imgLongBtn[(int)BtnImage.TYPE.Hover];
            btnChangeDisplay.ForeColor = FontSetting.BlackTextColor;
        }
        private void buttonChangeDisplay_MouseLeave(object sender, EventArgs e)
        {
            btnChangeDisplay.Image = imgLongBtn[(int)BtnImage.TYPE.Normal];
            btnChangeDisplay.ForeColor = FontSetting.WhiteTextColor;
        }
        private void buttonChangeDisplay_MouseUp(object sender, MouseEventArgs e)
        {
			btnChangeDisplay.Image = imgLongBtn[(int)BtnImage.TYPE.Normal];
            btnChangeDisplay.ForeColor = FontSetting.WhiteTextColor;
            // The click is raised on mouse release after the images are restored, not through the
            // button's `Click` event.
            this.ChangeClicked?.Invoke(sender, e);
        }
        #endregion

		private void rbRightStance_CheckedChanged(object sender, EventArgs e)
		{
			// Only the right-stance button is wired. Any switch between the two flips its
			// `Checked`, so `StanceChanged` fires for each change.
			StanceChanged?.Invoke(sender, e);
		}

		private void cbUpsideDown_CheckedChanged(object sender, EventArgs e)
		{
			UpsideDownChanged?.Invoke(sender, e);
		}

		#region IDisplaySelectionViewの実装
		public void EnableSelectChange()
		{
			cbDisplayNotToFloor.Enabled = true;
			// Disabling the panel also disables both stance radio buttons inside it. The
			// upside-down box and the change button are left as they are.
			panel1.Enabled = true;
		}

		public void DisableSelectChange()
		{
			cbDisplayNotToFloor.Enabled = false;
			panel1.Enabled = false;
		}

		public void UpdateDispInfo(string DisplayName)
		{
			this.lblMyDisplayName.Text = DisplayName;	
		}

		public void SetTextToDisplay()
		{
			foreach(Control cont in Controls)
			{
				FontSetting.SetFontStyle(cont, LanguageManager.Instance.CurrentLanguage);
			}
			// This runs after the per-control font styling so the button text colour is not left
			// at the styled value.
			this.btnChangeDisplay.ForeColor = FontSetting.WhiteTextColor;

			rbRightStance.Text = LanguageManager.Instance.GetString("RIGHT_HANDED");
			rbLeftStance.Text= LanguageManager.Instance.GetString("LEFT_HANDED");
			cbDisplayNotToFloor.Text= LanguageManager.Instance.GetString("CALIB_NOT_FLOOR");
			cbUpsideDown.Text= LanguageManager.Instance.GetString("CALIB_UPSIDE_DOWN");
			btnChangeDisplay.Text= LanguageManager.Instance.GetString("CALIB_CHANGE_DISP");
			// The three control texts are inserted into the explanation, so they must be assigned
			// above first.
			lblExplainDisplaySelect.Text= string.Format(LanguageManager.Instance.GetString("CALIB_DISPSELECT_EXPLAIN"), btnChangeDisplay.Text, cbDisplayNotToFloor.Text, cbUpsideDown.Text);
			lblExplainDisplaySelect.ForeColor = FontSetting.BlackTextColor;
			Font oldFont = lblExplainDisplaySelect.Font;
			// The label gets a new 14-point font in the same family. The replaced font is disposed
			// only after the swap, so the label never refers to a disposed font.
			lblExplainDisplaySelect.Font = new Font(lblExplainDisplaySelect.Font.FontFamily, 14);
			oldFont.Dispose();
		}

		public void SetButtonExplanation()
		{
			tip.SetToolTip(btnChangeDisplay, LanguageManager.Instance.GetString("BTN_EXP_CHANGE_DISP"));
			tip.SetToolTip(cbDisplayNotToFloor, LanguageManager.Instance.GetString("BTN_EXP_NOTTOFLOOR"));
			tip.SetToolTip(cbUpsideDown, LanguageManager.Instance.GetString("BTN_EXP_UPSIDEDOWN"));
		}
        #endregion

    }
}
