/*
 * Measuring page of the WinForms view. It holds a stance choice, an activation-code label, two
 * notice labels, a link, three buttons and a progress line, all at fixed positions. Each control
 * event is raised again as the page's own event with the page as sender, so listeners never touch
 * the inner controls. Every setter, dialog and caption change goes through RunOnUi, so a caller on
 * any thread can use the page, and a dialog call waits until it is answered; the getters read the
 * controls directly. Radio and button captions stay empty until SetTextToDisplay takes them from
 * LanguageManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FOCUSLE.Model;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// 計測ページ。構え、お知らせとリンク、設定・終了・テストショットのボタン
    /// </summary>
    public class MeasurePage : UserControl, IMeasureView
    {
        private readonly RadioButton rbRightStance = new RadioButton { Location = new Point(40, 30), Size = new Size(160, 30) };
        private readonly RadioButton rbLeftStance = new RadioButton { Location = new Point(220, 30), Size = new Size(160, 30) };
        private readonly Label lblActivationCode = new Label { Location = new Point(420, 30), Size = new Size(340, 30) };
        private readonly Label lblNotification1 = new Label { Location = new Point(40, 90), Size = new Size(720, 60) };
        private readonly Label lblNotification2 = new Label { Location = new Point(40, 160), Size = new Size(720, 30) };
        private readonly LinkLabel lnkLink1 = new LinkLabel { Location = new Point(40, 200), Size = new Size(720, 30) };
        private readonly Button btnTestShot = new Button { Location = new Point(40, 300), Size = new Size(200, 40) };
        private readonly Button btnSetting = new Button { Location = new Point(300, 300), Size = new Size(200, 40) };
        private readonly Button btnExit = new Button { Location = new Point(560, 300), Size = new Size(200, 40) };
        /// <summary>
        /// Hidden until ShowProgress is called; HideProgress hides it again but keeps the last
        /// text.
        /// </summary>
        private readonly Label lblProgress = new Label { Location = new Point(40, 380), Size = new Size(720, 30), Visible = false };

        public event EventHandler SettingButtonClicked;
        public event EventHandler ExitButtonClicked;
        public event EventHandler TestShotClicked;
        public event EventHandler StanceChanged;
        public event EventHandler LinkClicked;

        public MeasurePage()
        {
            Controls.AddRange(new Control[] { rbRightStance, rbLeftStance, lblActivationCode, lblNotification1, lblNotification2,
                lnkLink1, btnTestShot, btnSetting, btnExit, lblProgress });
            // 左右どちらを選んでも右のCheckedChangedが一度だけ起きる
            rbRightStance.CheckedChanged += (s, e) => StanceChanged?.Invoke(this, e);
            lnkLink1.LinkClicked += (s, e) => LinkClicked?.Invoke(this, e);
            btnTestShot.Click += (s, e) => TestShotClicked?.Invoke(this, e);
            btnSetting.Click += (s, e) => SettingButtonClicked?.Invoke(this, e);
            btnExit.Click += (s, e) => ExitButtonClicked?.Invoke(this, e);
        }

        public bool RightStance
        {
            get { return rbRightStance.Checked; }
            // Sets both buttons instead of relying on radio grouping. When the value differs from
            // the current one, rbRightStance's CheckedChanged fires, so this setter raises
            // StanceChanged as well, not only a user's click.
            set
            {
                this.RunOnUi(() =>
                {
                    rbRightStance.Checked = value;
                    rbLeftStance.Checked = !value;
                });
            }
        }

        public string Notification1
        {
            get { return lblNotification1.Text; }
            set { this.RunOnUi(() => lblNotification1.Text = value); }
        }

        public string Notification2
        {
            get { return lblNotification2.Text; }
            set { this.RunOnUi(() => lblNotification2.Text = value); }
        }

        public string Link1
        {
            get { return lnkLink1.Text; }
            set { this.RunOnUi(() => lnkLink1.Text = value); }
        }

        public string ActivationCode
        {
            get { return lblActivationCode.Text; }
            set { this.RunOnUi(() => lblActivationCode.Text = value); }
        }

        /// <summary>
        /// Only these five captions are localized here. The notice, link, activation-code and
        /// progress texts come from their own setters and are not refreshed by this call.
        /// </summary>
        public void SetTextToDisplay()
        {
            this.RunOnUi(() =>
            {
                rbRightStance.Text = LanguageManager.Instance.GetString("RIGHT_HANDED");
                rbLeftStance.Text = LanguageManager.Instance.GetString("LEFT_HANDED");
                btnTestShot.Text = LanguageManager.Instance.GetString("MEASURE_TESTSHOT");
                btnSetting.Text = LanguageManager.Instance.GetString("MEASURE_SETTING");
                btnExit.Text = LanguageManager.Instance.GetString("MEASURE_EXIT");
            });
        }

        public void ShowError(string message)
        {
            // The box is modal and shown on the UI thread, so a caller on another thread waits in
            // Invoke until the box is closed.
            this.RunOnUi(() => MessageBox.Show(message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        public void ShowProgress(string message)
        {
            this.RunOnUi(() =>
            {
                lblProgress.Text = message;
                lblProgress.Visible = true;
            });
        }

        public void HideProgress()
        {
            this.RunOnUi(() => lblProgress.Visible = false);
        }

        /// <summary>
        /// Any answer other than Yes gives false.
        /// </summary>
        public bool AskYesNo(string message)
        {
            return AskYesNoCancel(message, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public DialogResult AskYesNoCancel(string message)
        {
            return AskYesNoCancel(message, MessageBoxButtons.YesNoCancel);
        }

        /// <summary>
        /// Both questions share this method: only the button set differs, and RunOnUi&lt;T&gt;
        /// returns the DialogResult to a caller on another thread.
        /// </summary>
        private DialogResult AskYesNoCancel(string message, MessageBoxButtons buttons)
        {
            return this.RunOnUi(() => MessageBox.Show(message, AppCommon.AppName, buttons, MessageBoxIcon.Question));
        }

        /// <summary>
        /// Only hides or shows the button; its Click handler stays attached, so showing it again
        /// needs no new wiring.
        /// </summary>
        public void ShowTestShot(bool show)
        {
            this.RunOnUi(() => btnTestShot.Visible = show);
        }
    }
}
