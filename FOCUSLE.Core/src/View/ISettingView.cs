/*
 * Settings page view whose buttons each raise one event for navigation. The customer button can be
 * disabled.
 */
using System;

namespace FOCUSLE.View { 

    public interface ISettingView
    {
        event EventHandler ChangeLanguageButtonClicked;
        event EventHandler CalibrationButtonClicked;
        event EventHandler DataTilesButtonClicked;
        event EventHandler MeasureButtonClicked;
        event EventHandler CustomerPageButtonClicked;
        void SetTextToDisplay();
        void SetButtonExplanation();
        void DisableCustomerButton();
    }
}
