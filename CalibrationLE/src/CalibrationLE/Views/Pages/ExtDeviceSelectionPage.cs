/*
 * Device-picking wizard page with no device logic of its own. It shows whatever list is assigned
 * to DeviceList, and turns the list box's selection change and the rescan button's click into
 * DeviceSelectionChanged and RefreshClicked for subscribers, who read the choice back through
 * SelectedDevice. The button and explanation text stay empty until SetTextToDisplay fills them
 * from the current language.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CalibrationLE.Interfaces.Views;
using FOCUSLE.Model;
using FOCUSLE.Util;

namespace CalibrationLE.Views.Pages
{
    public partial class ExtDeviceSelectionPage : UserControl, IExtDeviceSelectionView, IWizardPageView
    {
        /// <summary>
        /// Sized by the BtnImage.TYPE count and indexed by casting a BtnImageID to int.
        /// </summary>
        private Image[] imgLongBtn = new Image[Enum.GetValues(typeof(BtnImage.TYPE)).Length];

        public ExtDeviceSelectionPage()
        {
            InitializeComponent();
            BtnImage.SetLongButtonImage(imgLongBtn);
            // Runs after SetLongButtonImage, so the OK entry is already filled when
            // BtnInitialSetting reads it.
            BtnImage.BtnInitialSetting(btnRescan, imgLongBtn[(int)BtnImage.BtnImageID.OK]);
        }

        public event EventHandler DeviceSelectionChanged;
        public event EventHandler RefreshClicked;

        /// <summary>
        /// The getter returns a new list of each item's ToString(), so editing that list leaves the
        /// list box alone. The setter clears the box and re-adds the items in order, keeping
        /// duplicates. Unlike SelectedDevice, neither side marshals to the UI thread.
        /// </summary>
        public List<string> DeviceList
        {
            get
            {
                List<string> ret = new List<string>();
                foreach (var dev in lbDevices.Items)
                {
                    ret.Add(dev.ToString());
                }
                return ret;
            }
            set
            {
                var items = lbDevices.Items;
                items.Clear();
                foreach (var dev in value)
                {
                    items.Add(dev);
                }
            }
        }

        public string SelectedDevice
        {
            get
            {
                string ret = null;
                // Invoke waits for the lambda to finish on the UI thread, so ret is set before the
                // return. With no selection, SelectedIndex is -1 and null is returned.
                this.Invoke(new MethodInvoker(() =>
                {
                    if (lbDevices.SelectedIndex >= 0)
                    {
                        ret = lbDevices.SelectedItem.ToString();
                    }
                }));
                return ret;
            }
            set
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    lbDevices.SelectedItem = value;
                }));
            }
        }

        public void HideDeviceSearching()
        {
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Changes only the cursor; HideDeviceSearching restores the default one.
        /// </summary>
        public void ShowDeviceSearching()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void SetTextToDisplay()
        {
            foreach (Control ctl in this.Controls)
            {
                FontSetting.SetFontStyle(ctl, LanguageManager.Instance.CurrentLanguage);
            }

            btnRescan.Text = LanguageManager.Instance.GetString("CALIB_DEVICE_RESCAN");
            btnRescan.ForeColor = FontSetting.WhiteTextColor;
            lbDevices.ForeColor = FontSetting.BlackTextColor;
            lbDevices.BackColor = ColorTranslator.FromHtml("#F3F3F3");

            // Passes the already localized button text as the format argument, so btnRescan.Text
            // has to be set before this line.
            lblExplainDeviceSelect.Text = string.Format(LanguageManager.Instance.GetString("CALIB_DEVICESELECT_EXPLAIN"), btnRescan.Text);
            lblExplainDeviceSelect.ForeColor = FontSetting.BlackTextColor;
            // Applied after the SetFontStyle loop, so this 14-point size overrides that loop for
            // this label.
            lblExplainDeviceSelect.Font = new Font(lblExplainDeviceSelect.Font.FontFamily, 14);
        }

        public void ShowError(string message)
        {
            // Off the UI thread the box is shown through Invoke, which blocks the caller until the
            // user closes it. The page owns the dialog either way.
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

        private void BtnRescan_Click(object sender, EventArgs e)
        {
            RefreshClicked?.Invoke(sender, e);
        }

        private void LbDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            DeviceSelectionChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Pressed shows OK_P and hover shows OK_I, both with black text; leave and release go back
        /// to OK with white text. After a release the normal image shows even while the pointer
        /// stays over the button.
        /// </summary>
        private void btnRescan_MouseDown(object sender, MouseEventArgs e)
        {
            btnRescan.ForeColor = FontSetting.BlackTextColor;
            btnRescan.Image = imgLongBtn[(int)BtnImage.BtnImageID.OK_P];
        }

        private void btnRescan_MouseEnter(object sender, EventArgs e)
        {
            btnRescan.ForeColor = FontSetting.BlackTextColor;
            btnRescan.Image = imgLongBtn[(int)BtnImage.BtnImageID.OK_I];
        }

        private void btnRescan_MouseLeave(object sender, EventArgs e)
        {
            btnRescan.ForeColor = FontSetting.WhiteTextColor;
            btnRescan.Image = imgLongBtn[(int)BtnImage.BtnImageID.OK];
        }

        private void btnRescan_MouseUp(object sender, MouseEventArgs e)
        {
            btnRescan.ForeColor = FontSetting.WhiteTextColor;
            btnRescan.Image = imgLongBtn[(int)BtnImage.BtnImageID.OK];
        }
    }
}
