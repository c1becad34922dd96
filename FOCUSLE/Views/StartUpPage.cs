/*
 * Start-up page that shows a title and four check rows, each with a localized item name on the
 * left and a localized state on the right. A row is addressed by the integer value of a
 * StartUpStatus, so ItemKeys, lblItems and lblStates share one index. StartUpTextInitialize sets
 * the title and hides and clears the rows, StartUpItemLabelShow fills in and shows the names, and
 * UpdateStartUpPanelLabel writes one state. Every message box goes through Ask, so a caller on
 * another thread waits for the answer.
 */
using System.Drawing;
using System.Windows.Forms;
using FOCUSLE.Model;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// スタートアップページ。起動時の4つの確認項目とその状態
    /// </summary>
    public class StartUpPage : UserControl, IStartUpView
    {
        // StartUpStatusの順
        private static readonly string[] ItemKeys = { "STARTUP_SETTINGFILE", "STARTUP_ACTIVATION", "STARTUP_CALIBRATIONFILE", "STARTUP_DEVICE" };

        private readonly Label lblTitle = new Label();
        /// <summary>
        /// The constructor fills both arrays with one label per key, so their length always matches
        /// ItemKeys.
        /// </summary>
        private readonly Label[] lblItems = new Label[ItemKeys.Length];
        private readonly Label[] lblStates = new Label[ItemKeys.Length];

        public StartUpPage()
        {
            lblTitle.Location = new Point(40, 30);
            lblTitle.Size = new Size(700, 30);
            lblTitle.Font = new Font(Font.FontFamily, 14);
            Controls.Add(lblTitle);
            for (int i = 0; i < ItemKeys.Length; i++)
            {
                // Rows are 40 pixels apart starting at y 90, so the fourth row (i = 3) sits at y
                // 210.
                lblItems[i] = new Label { Location = new Point(40, 90 + i * 40), Size = new Size(360, 30) };
                lblStates[i] = new Label { Location = new Point(420, 90 + i * 40), Size = new Size(300, 30) };
                Controls.Add(lblItems[i]);
                Controls.Add(lblStates[i]);
            }
        }

        public string TitleText
        {
            get { return lblTitle.Text; }
            set { this.RunOnUi(() => lblTitle.Text = value); }
        }

        public string MyDisplayName
        {
            // Screen.FromControl gives the screen that holds the largest part of the page; its
            // device name is read on the UI thread.
            get { return this.RunOnUi(() => Screen.FromControl(this).DeviceName); }
        }

        /// <summary>
        /// A StartUpStatus whose integer value falls outside 0 to 3 indexes past lblStates. The
        /// IndexOutOfRangeException is thrown on the UI thread, and Invoke passes it back to the
        /// caller.
        /// </summary>
        public void UpdateStartUpPanelLabel(StartUpStatus check, ProcessStatus process)
        {
            // 状態の文字列キーはProcessStatusの名前
            this.RunOnUi(() => lblStates[(int)check].Text = LanguageManager.Instance.GetString(process.ToString()));
        }

        public void StartUpItemLabelShow()
        {
            this.RunOnUi(() =>
            {
                for (int i = 0; i < ItemKeys.Length; i++)
                {
                    lblItems[i].Text = LanguageManager.Instance.GetString(ItemKeys[i]);
                    lblItems[i].Visible = true;
                }
            });
        }

        public void StartUpTextInitialize()
        {
            this.RunOnUi(() =>
            {
                lblTitle.Text = LanguageManager.Instance.GetString("STARTUP_INFORMATION");
                for (int i = 0; i < ItemKeys.Length; i++)
                {
                    lblItems[i].Visible = false;
                    lblStates[i].Text = "";
                }
            });
        }

        /// <summary>
        /// The OK result is dropped, but the call still blocks until the box is closed.
        /// </summary>
        public void ShowAuthenticatonFailed(string msg)
        {
            Ask(msg, MessageBoxButtons.OK);
        }

        // OK: アクティベーションコードを入力する、Cancel: 終了
        public DialogResult ShowActivationCodeAuthFailed(string msg)
        {
            return Ask(msg + "\n" + LanguageManager.Instance.GetString("STARTUP_ACTIVATION_AGAIN"), MessageBoxButtons.OKCancel);
        }

        // Retry: キャリブレーションをやり直す、Cancel: 終了
        public DialogResult ShowCalibrationRetry(bool rightStance)
        {
            // The localized stance name becomes the first format argument of the retry text.
            string stance = LanguageManager.Instance.GetString(rightStance ? "RIGHT_HANDED" : "LEFT_HANDED");
            return Ask(string.Format(LanguageManager.Instance.GetString("STARTUP_CALIBRATION_RETRY"), stance), MessageBoxButtons.RetryCancel);
        }

        // OK: キャリブレーションする、Cancel: 終了
        public DialogResult ShowDisplayNotConnect()
        {
            return Ask(LanguageManager.Instance.GetString("STARTUP_DISPLAY_NOT_FOUND"), MessageBoxButtons.OKCancel);
        }

        // Yes: もう一度探す、No: キャリブレーションする、Cancel: 終了
        public DialogResult ShowExtDeviceNotFound(string extDevice)
        {
            return Ask(string.Format(LanguageManager.Instance.GetString("STARTUP_DEVICE_NOT_FOUND"), extDevice), MessageBoxButtons.YesNoCancel);
        }

        private DialogResult Ask(string message, MessageBoxButtons buttons)
        {
            return this.RunOnUi(() => MessageBox.Show(message, AppCommon.AppName, buttons));
        }
    }
}
