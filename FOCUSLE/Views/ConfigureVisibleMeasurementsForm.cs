/*
 * Shows a dialog with three unit drop-downs (distance, short distance, speed) and three drop-downs
 * choosing which measurement each data tile shows. The presenter fills the item lists first, then
 * sets or reads selections as plain indices, and hears OK and Cancel through events. Labels and
 * the title are refreshed from LanguageManager whenever visibility changes, so a language switch
 * shows the next time the dialog opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FOCUSLE.Core.View.ChildViews;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// データタイル設定ダイアログ。3つの単位と、表示する3つの計測項目
    /// </summary>
    public class ConfigureVisibleMeasurementsForm : Form, IConfigureVisibleMeasurementsView
    {
        private readonly Label[] lblUnits = new Label[3];
        private readonly ComboBox[] cmbUnits = new ComboBox[3];      // 距離、短い距離、速度
        private readonly Label[] lblItems = new Label[3];
        private readonly ComboBox[] cmbItems = new ComboBox[3];
        private readonly Button btnOk = new Button { Location = new Point(200, 260), Size = new Size(100, 30), DialogResult = DialogResult.OK };
        /// <summary>
        /// Both buttons carry a DialogResult, so when the dialog is shown modally a click closes it
        /// as well as raising its event, unlike the activation dialog.
        /// </summary>
        private readonly Button btnCancel = new Button { Location = new Point(310, 260), Size = new Size(100, 30), DialogResult = DialogResult.Cancel };

        public event EventHandler OkClicked;
        public event EventHandler CancelClicked;

        public ConfigureVisibleMeasurementsForm()
        {
            ClientSize = new Size(430, 310);
            StartPosition = FormStartPosition.CenterScreen;
            for (int i = 0; i < 3; i++)
            {
                lblUnits[i] = new Label { Location = new Point(20, 20 + i * 36), Size = new Size(180, 24) };
                cmbUnits[i] = new ComboBox { Location = new Point(210, 20 + i * 36), Size = new Size(200, 24), DropDownStyle = ComboBoxStyle.DropDownList };
                lblItems[i] = new Label { Location = new Point(20, 140 + i * 36), Size = new Size(180, 24) };
                // Rows are 36 pixels apart: unit rows sit at y 20, 56 and 92, and item rows at y
                // 140, 176 and 212.
                cmbItems[i] = new ComboBox { Location = new Point(210, 140 + i * 36), Size = new Size(200, 24), DropDownStyle = ComboBoxStyle.DropDownList };
                Controls.AddRange(new Control[] { lblUnits[i], cmbUnits[i], lblItems[i], cmbItems[i] });
            }
            Controls.AddRange(new Control[] { btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            btnOk.Click += (s, e) => OkClicked?.Invoke(this, e);
            btnCancel.Click += (s, e) => CancelClicked?.Invoke(this, e);
            // 表示するたびに今の言語の文字列にする
            VisibleChanged += (s, e) => SetTextToDisplay();
        }

        public int DistanceUnitIndex
        {
            // SelectedIndex is -1 when nothing is selected. Setting any value other than -1 beyond
            // the filled items throws ArgumentOutOfRangeException, so SetDistanceUnits must run
            // first.
            get { return cmbUnits[0].SelectedIndex; }
            set { cmbUnits[0].SelectedIndex = value; }
        }

        public int ShortUnitIndex
        {
            get { return cmbUnits[1].SelectedIndex; }
            set { cmbUnits[1].SelectedIndex = value; }
        }

        public int SpeedUnitIndex
        {
            get { return cmbUnits[2].SelectedIndex; }
            set { cmbUnits[2].SelectedIndex = value; }
        }

        public List<int> VisibleMeasurements
        {
            // Returns one position per tile, counted in the list given to SetMeasurements rather
            // than as EnumCategory values; an unselected tile yields -1.
            get { return cmbItems.Select(c => c.SelectedIndex).ToList(); }
            set
            {
                for (int i = 0; i < 3; i++)
                {
                    // value needs at least three entries, each a valid position in the list from
                    // SetMeasurements or -1; otherwise this throws.
                    cmbItems[i].SelectedIndex = value[i];
                }
            }
        }

        public void SetDistanceUnits(List<string> units)
        {
            SetItems(cmbUnits[0], units);
        }

        public void SetShortUnits(List<string> units)
        {
            SetItems(cmbUnits[1], units);
        }

        public void SetSpeedUnits(List<string> units)
        {
            SetItems(cmbUnits[2], units);
        }

        public void SetMeasurements(List<string> measurements_string)
        {
            foreach (ComboBox cmb in cmbItems)
            {
                // Every tile gets the same full list, so two tiles can select the same
                // measurement.
                SetItems(cmb, measurements_string);
            }
        }

        private static void SetItems(ComboBox cmb, List<string> items)
        {
            // Clearing resets the selection to -1, so selections must be set again after any
            // refill.
            cmb.Items.Clear();
            cmb.Items.AddRange(items.ToArray());
        }

        private void SetTextToDisplay()
        {
            Text = LanguageManager.Instance.GetString("DATATILES_TITLE");
            lblUnits[0].Text = LanguageManager.Instance.GetString("DATATILES_DISTANCE");
            lblUnits[1].Text = LanguageManager.Instance.GetString("DATATILES_SHORT");
            lblUnits[2].Text = LanguageManager.Instance.GetString("DATATILES_SPEED");
            for (int i = 0; i < 3; i++)
            {
                // The {0} placeholder in the DATATILES_ITEM text receives 1, 2 and 3 for the three
                // rows.
                lblItems[i].Text = string.Format(LanguageManager.Instance.GetString("DATATILES_ITEM"), i + 1);
            }
            btnOk.Text = LanguageManager.Instance.GetString("BUTTON_OK");
            btnCancel.Text = LanguageManager.Instance.GetString("BUTTON_CANCEL");
        }
    }
}
