/*
 * Shows a modal dialog where the user types an activation code, and passes OK and Cancel clicks on
 * as events instead of acting on them. The presenter reads ActivationCode, may call ShowError, and
 * decides the outcome through CloseWithResult, whose value ShowDialogReturnOK and ShowDialogAsync
 * report. Texts come from LanguageManager in the constructor and again whenever SetTextToDisplay
 * is called.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using FOCUSLE.Model;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// アクティベーションコード入力ダイアログ。閉じるかどうかはPresenterが決める
    /// </summary>
    public class ActivationForm : Form, IActivationView
    {
        private readonly Form _owner;
        private readonly Label lblActivationCode = new Label { Location = new Point(20, 20), Size = new Size(360, 24) };
        private readonly TextBox txtActivationCode = new TextBox { Location = new Point(20, 50), Size = new Size(360, 24) };
        private readonly Button btnOk = new Button { Location = new Point(170, 100), Size = new Size(100, 30) };
        private readonly Button btnCancel = new Button { Location = new Point(280, 100), Size = new Size(100, 30) };

        public event EventHandler OkButtonClicked;
        public event EventHandler CancelButtonClicked;

        public ActivationForm(Form owner)
        {
            _owner = owner;
            ClientSize = new Size(400, 150);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { lblActivationCode, txtActivationCode, btnOk, btnCancel });
            // btnOk has no DialogResult, so Enter or a click only raises OkButtonClicked, and the
            // dialog stays open until the presenter decides.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += (s, e) => OkButtonClicked?.Invoke(this, e);
            btnCancel.Click += (s, e) => CancelButtonClicked?.Invoke(this, e);
            SetTextToDisplay();
        }

        public string ActivationCode
        {
            get { return txtActivationCode.Text; }
            set { txtActivationCode.Text = value; }
        }

        public void ShowError(string message)
        {
            MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void CloseWithResult(bool success)
        {
            // Setting DialogResult on a modal form closes it, so this is what ends ShowDialog. OK
            // makes ShowDialogReturnOK return true, and anything else makes it return false.
            DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
        }

        public void SetTextToDisplay()
        {
            Text = LanguageManager.Instance.GetString("ACTIVATION_TITLE");
            lblActivationCode.Text = LanguageManager.Instance.GetString("ACTIVATION_CODE");
            btnOk.Text = LanguageManager.Instance.GetString("BUTTON_OK");
            btnCancel.Text = LanguageManager.Instance.GetString("BUTTON_CANCEL");
        }

        public bool ShowDialogReturnOK()
        {
            return ShowDialog(_owner) == DialogResult.OK;
        }

        // モーダルで表示し、閉じた後に完了する
        public Task<bool> ShowDialogAsync()
        {
            // ShowDialog runs synchronously on the caller's thread, so the returned task is
            // already complete.
            return Task.FromResult(ShowDialogReturnOK());
        }
    }
}
