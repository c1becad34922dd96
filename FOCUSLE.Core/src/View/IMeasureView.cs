/*
 * Measuring page view: stance toggle, notifications, link and activation code, plus user events.
 * It also offers progress, error and yes/no or yes/no/cancel prompts, which the presenter uses to
 * decide the next step.
 */
using System;
using System.Windows.Forms;

namespace FOCUSLE.View
{

    public interface IMeasureView
    {
        bool RightStance { get; set; }
        string Notification1 { get; set; }
        string Notification2 { get; set; }
        string Link1 { get; set; }
        string ActivationCode { get; set; }
        event EventHandler SettingButtonClicked;
        event EventHandler ExitButtonClicked;
        event EventHandler TestShotClicked;
        event EventHandler StanceChanged;

        event EventHandler LinkClicked;

        void SetTextToDisplay();

        void ShowError(string message);
        void HideProgress();

        void ShowProgress(string message);
        bool AskYesNo(string message);
        DialogResult AskYesNoCancel(string message);
        void ShowTestShot(bool show);
    }
}
