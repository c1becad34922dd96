/*
 * Hosts the pages in one window, showing one at a time, with labels at the bottom for progress and
 * calibration info. Presenters drive it through IMainView, and every change to the window goes
 * through RunOnUi. OnLoaded tells the presenter to start once the form has first been shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FOCUSLE.Model;

namespace FOCUSLE.View
{
    /// <summary>
    /// Mainウィンドウ。ページ(スタートアップ 0、計測 1、設定 2)を一つずつ表示する
    /// </summary>
    public class MainForm : Form, IMainView
    {
        private readonly List<UserControl> _pages;
        private readonly Label lblProgress = new Label();
        private readonly Label lblCalibrationInfo = new Label();

        public event EventHandler OnLoaded;

        public MainForm(List<UserControl> pages)
        {
            _pages = pages;
            ClientSize = new Size(800, 500);
            StartPosition = FormStartPosition.CenterScreen;
            foreach (UserControl page in _pages)
            {
                page.Dock = DockStyle.Fill;
                // All pages start hidden; nothing shows until the presenter calls ShowPanel.
                page.Visible = false;
                Controls.Add(page);
            }
            lblProgress.Dock = DockStyle.Bottom;
            // The progress label stays hidden until ShowProgress is called.
            lblProgress.Visible = false;
            lblCalibrationInfo.Dock = DockStyle.Bottom;
            Controls.Add(lblCalibrationInfo);
            Controls.Add(lblProgress);
            // 表示されてからPresenterにページを始めさせる
            Shown += (s, e) => OnLoaded?.Invoke(this, e);
        }

        public string TitleText
        {
            get { return Text; }
            set { this.RunOnUi(() => Text = value); }
        }

        public void DisplayCalibrationInfo(string info)
        {
            this.RunOnUi(() => lblCalibrationInfo.Text = info);
        }

        public void CloseOnCancel()
        {
            this.RunOnUi(Close);
        }

        public void ForcedTermination()
        {
            // Has the same effect as CloseOnCancel: both just close the window.
            this.RunOnUi(Close);
        }

        public void ShowError(string message)
        {
            this.RunOnUi(() => MessageBox.Show(this, message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error));
        }

        public void ShowPanel(int index)
        {
            this.RunOnUi(() =>
            {
                for (int i = 0; i < _pages.Count; i++)
                {
                    // An index outside the list hides every page.
                    _pages[i].Visible = i == index;
                }
            });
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

        // キャリブレーション中は操作できない
        public void OperationEnable(bool enable)
        {
            // Disabling the form disables every page and control on it.
            this.RunOnUi(() => Enabled = enable);
        }
    }
}
