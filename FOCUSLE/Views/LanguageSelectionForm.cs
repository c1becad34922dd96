/*
 * Shows a modal drop-down of language names with an OK button. FormLoaded lets the presenter fill
 * the list and preselect the current language before the user sees it, and Language hands back the
 * chosen display name. The title and OK text are set once, in the current language, when the form
 * is built.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using FOCUSLE.Util;

namespace FOCUSLE.View
{
    /// <summary>
    /// 言語選択ダイアログ
    /// </summary>
    public class LanguageSelectionForm : Form, ILanguageSelectionView
    {
        private readonly Form _owner;
        private readonly ComboBox cmbLanguage = new ComboBox { Location = new Point(20, 20), Size = new Size(240, 24), DropDownStyle = ComboBoxStyle.DropDownList };
        /// <summary>
        /// DialogResult OK makes a click close the dialog with OK. Closing it any other way yields
        /// Cancel, so ShowDialogReturnOK returns false.
        /// </summary>
        private readonly Button btnOk = new Button { Location = new Point(160, 70), Size = new Size(100, 30), DialogResult = DialogResult.OK };

        public event EventHandler FormLoaded;
        public event EventHandler OkButtonClicked;

        public LanguageSelectionForm(Form owner)
        {
            _owner = owner;
            ClientSize = new Size(280, 120);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { cmbLanguage, btnOk });
            AcceptButton = btnOk;
            Text = LanguageManager.Instance.GetString("LANGUAGE_TITLE");
            btnOk.Text = LanguageManager.Instance.GetString("BUTTON_OK");
            Load += (s, e) => FormLoaded?.Invoke(this, e);
            btnOk.Click += (s, e) => OkButtonClicked?.Invoke(this, e);
        }

        public string Language
        {
            // Returns the display text, such as 日本語, which LanguageManager.GetEnumFromDispStr
            // turns back into an enum value.
            get { return cmbLanguage.Text; }
            set { cmbLanguage.SelectedItem = value; }
        }

        public void SetLanguage(DispLanguageEnum languageCode)
        {
            // Uses the enum value as a list position, so the list must be in DispLanguageEnum
            // order, as LanguageId.GetLanguages is.
            cmbLanguage.SelectedIndex = (int)languageCode;
        }

        public void SetLanguages(string[] languages)
        {
            cmbLanguage.Items.Clear();
            cmbLanguage.Items.AddRange(languages);
        }

        public bool ShowDialogReturnOK()
        {
            return ShowDialog(_owner) == DialogResult.OK;
        }

        // モーダルで表示し、閉じた後に完了する
        public Task<bool> ShowDialogAsync()
        {
            return Task.FromResult(ShowDialogReturnOK());
        }
    }
}
