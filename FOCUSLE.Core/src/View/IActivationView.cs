/*
 * Activation-code dialog whose OK and Cancel are handled outside the view, which reports errors
 * and closes with a result.
 */
using System;
using FOCUSLE.Core.View.MainPages;

namespace FOCUSLE.View
{
    public interface IActivationView : IChildView
    {
        event EventHandler OkButtonClicked;
        event EventHandler CancelButtonClicked;

        string ActivationCode { get; set; }

        void ShowError(string message);
        void CloseWithResult(bool success);
        void SetTextToDisplay();
    }
}
