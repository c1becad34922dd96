/*
 * Main window contract: showing, hiding or closing it, switching panels by index, progress and
 * error display, calibration info and enabling operations. Show is also used again after a forced
 * termination returns to the start page.
 */
using System;
using System.Windows.Forms;

namespace FOCUSLE.View
{
    /// <summary>
    /// Mainウィンドウ
    /// </summary>
    /// <remarks>メニュームリ、スタートページ、２つのスクリーンパネル、アクティベーションウィンドウ、言語パネルを含む
    /// 管理
    /// </remarks>
    public interface IMainView
    {
        event EventHandler OnLoaded;
        event FormClosingEventHandler FormClosing;
        string TitleText { get; set; }
        void Show();                                // ForceTerminationにより、キャリブレーション画面からスタートページに戻ることがあるmから
        void DisplayCalibrationInfo(string info);
        void Close();
        /// <summary>
        /// Separate from Close, so the view can react differently when closing follows a cancel.
        /// </summary>
        void CloseOnCancel();
        void ForcedTermination();
        void ShowError(string message);
        void ShowPanel(int index);
        void ShowProgress(string message);
        void HideProgress();
        void Hide();
        void OperationEnable(bool enable);
    }
}
