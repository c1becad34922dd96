/*
 * Settings page with five buttons; each click is raised as the page's own event with the page as
 * sender, and the page also sets localized captions and tooltips. Unlike the other pages,
 * SetTextToDisplay, SetButtonExplanation and DisableCustomerButton change the controls directly,
 * without RunOnUi, so they have to be called on the UI thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// 設定ページ。言語、キャリブレーション、データタイル、計測へ戻る、カスタマーページのボタン
    /// </summary>
    public class SettingPage : UserControl, ISettingView
    {
        private readonly Button btnChangeLanguage = new Button { Location = new Point(40, 40), Size = new Size(300, 40) };
        private readonly Button btnCalibration = new Button { Location = new Point(40, 100), Size = new Size(300, 40) };
        private readonly Button btnDataTiles = new Button { Location = new Point(40, 160), Size = new Size(300, 40) };
        private readonly Button btnCustomerPage = new Button { Location = new Point(40, 220), Size = new Size(300, 40) };
        /// <summary>
        /// Placed 80 pixels below the button above it, where the other buttons are 60 pixels apart.
        /// </summary>
        private readonly Button btnMeasure = new Button { Location = new Point(40, 300), Size = new Size(300, 40) };
        /// <summary>
        /// One ToolTip serves all five buttons. SetToolTip keeps one text per control, so each call
        /// replaces that button's earlier text.
        /// </summary>
        private readonly ToolTip tip = new ToolTip();

        public event EventHandler ChangeLanguageButtonClicked;
        public event EventHandler CalibrationButtonClicked;
        public event EventHandler DataTilesButtonClicked;
        public event EventHandler MeasureButtonClicked;
        public event EventHandler CustomerPageButtonClicked;

        public SettingPage()
        {
            Controls.AddRange(new Control[] { btnChangeLanguage, btnCalibration, btnDataTiles, btnCustomerPage, btnMeasure });
            btnChangeLanguage.Click += (s, e) => ChangeLanguageButtonClicked?.Invoke(this, e);
            btnCalibration.Click += (s, e) => CalibrationButtonClicked?.Invoke(this, e);
            btnDataTiles.Click += (s, e) => DataTilesButtonClicked?.Invoke(this, e);
            btnCustomerPage.Click += (s, e) => CustomerPageButtonClicked?.Invoke(this, e);
            btnMeasure.Click += (s, e) => MeasureButtonClicked?.Invoke(this, e);
        }

        /// <summary>
        /// Sets captions only; tooltips come from SetButtonExplanation, so a language change needs
        /// both calls to update every text.
        /// </summary>
        public void SetTextToDisplay()
        {
            btnChangeLanguage.Text = LanguageManager.Instance.GetString("SETTING_LANGUAGE");
            btnCalibration.Text = LanguageManager.Instance.GetString("SETTING_CALIBRATION");
            btnDataTiles.Text = LanguageManager.Instance.GetString("SETTING_DATATILES");
            btnCustomerPage.Text = LanguageManager.Instance.GetString("SETTING_CUSTOMERPAGE");
            btnMeasure.Text = LanguageManager.Instance.GetString("SETTING_MEASURE");
        }

        public void SetButtonExplanation()
        {
            tip.SetToolTip(btnChangeLanguage, LanguageManager.Instance.GetString("BTN_EXP_LANGUAGE"));
            tip.SetToolTip(btnCalibration, LanguageManager.Instance.GetString("BTN_EXP_CALIBRATION"));
            tip.SetToolTip(btnDataTiles, LanguageManager.Instance.GetString("BTN_EXP_DATATILES"));
            tip.SetToolTip(btnCustomerPage, LanguageManager.Instance.GetString("BTN_EXP_CUSTOMERPAGE"));
            tip.SetToolTip(btnMeasure, LanguageManager.Instance.GetString("BTN_EXP_MEASURE"));
        }

        // httpsのカスタマーページが無い時
        public void DisableCustomerButton()
        {
            // Nothing in this page enables the button again, and a disabled button raises no
            // Click, so CustomerPageButtonClicked stops firing from then on.
            btnCustomerPage.Enabled = false;
        }
    }
}
