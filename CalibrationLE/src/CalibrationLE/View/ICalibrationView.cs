/*
 * Window contract used by the wizard presenter. Load, FormClosing and Close match Form members, so
 * a Form subclass gets them from its base class. The four button events carry the user's
 * navigation.
 */
using System;
using System.Windows.Forms;

namespace CalibrationLE.View
{
    /// <summary>
    /// キャリブレーションウィザードの画面。ページを一つずつ表示する
    /// </summary>
    public interface ICalibrationView
    {
        event EventHandler Load;
        event FormClosingEventHandler FormClosing;
        event EventHandler BackClicked;
        event EventHandler NextClicked;
        event EventHandler FinishClicked;
        event EventHandler CancelClicked;

        string TitleText { get; set; }

        void ShowPage(int index);
        void SetButtonsEnabled(bool back, bool finish);
        void SetTextToDisplay();
        void Close();
    }
}
