/*
 * Windows Forms wizard window that adds every page control to one panel, hidden, and makes only
 * the requested one visible in ShowPage. The Back, Next, Finish and Cancel buttons below the panel
 * only raise events; the presenter decides what they do and which are enabled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FOCUSLE.Util;

namespace CalibrationLE.View
{
    /// <summary>
    /// ページを一つずつ表示するウィザード画面
    /// </summary>
    public class CalibrationForm : Form, ICalibrationView
    {
        private readonly List<UserControl> _pages;
        private readonly Panel _pagePanel = new Panel();
        private readonly Button btnBack = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnFinish = new Button();
        private readonly Button btnCancel = new Button();

        public event EventHandler BackClicked;
        public event EventHandler NextClicked;
        public event EventHandler FinishClicked;
        public event EventHandler CancelClicked;

        public CalibrationForm(List<UserControl> pages)
        {
            _pages = pages;
            // ページはフォントに合わせて拡大されるので、その大きさに合わせる
            Size pageSize = _pages[0].Size;
            _pagePanel.Size = pageSize;
            // Adds 50 pixels under the page for the button row.
            ClientSize = new Size(pageSize.Width, pageSize.Height + 50);
            var buttons = new[] { btnBack, btnNext, btnFinish, btnCancel };
            for (int i = 0; i < buttons.Length; i++)
            {
                // The buttons are 100 wide at a 110 pitch and aligned to the right. A page width
                // of 800 puts them at 360, 470, 580 and 690, with the last ending 10 pixels from
                // the edge.
                buttons[i].SetBounds(pageSize.Width - 440 + i * 110, pageSize.Height + 10, 100, 30);
            }
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            BackColor = Color.White;
            // 説明は左の明るい側、操作は右の暗い側
            _pagePanel.Paint += (s, e) => e.Graphics.FillRectangle(Brushes.DimGray, pageSize.Width * 3 / 5, 0, pageSize.Width, pageSize.Height);
            foreach (var page in _pages)
            {
                page.Visible = false;
                _pagePanel.Controls.Add(page);
            }
            Controls.Add(_pagePanel);
            Controls.AddRange(buttons);
            btnBack.Click += (s, e) => BackClicked?.Invoke(this, e);
            btnNext.Click += (s, e) => NextClicked?.Invoke(this, e);
            btnFinish.Click += (s, e) => FinishClicked?.Invoke(this, e);
            btnCancel.Click += (s, e) => CancelClicked?.Invoke(this, e);
        }

        public string TitleText
        {
            get { return Text; }
            set { Text = value; }
        }

        public void ShowPage(int index)
        {
            for (int i = 0; i < _pages.Count; i++)
            {
                _pages[i].Visible = i == index;
            }
        }

        /// <summary>
        /// Next and Cancel are never disabled here; only Back and Finish follow the current page.
        /// </summary>
        public void SetButtonsEnabled(bool back, bool finish)
        {
            btnBack.Enabled = back;
            btnFinish.Enabled = finish;
        }

        public void SetTextToDisplay()
        {
            btnBack.Text = LanguageManager.Instance.GetString("CALIB_BACK");
            btnNext.Text = LanguageManager.Instance.GetString("CALIB_NEXT");
            btnFinish.Text = LanguageManager.Instance.GetString("CALIB_FINISH");
            btnCancel.Text = LanguageManager.Instance.GetString("CALIB_CANCEL");
        }
    }
}
