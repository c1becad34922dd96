using System;

namespace FOCUSLE.View { 

    public interface ISettingView
    {
        event EventHandler ChangeLanguageButtonClicked;
        event EventHandler CalibrationButtonClicked;
        event EventHandler DataTielsButtonClicked;
        event EventHandler MeasureButtonClicked;
        event EventHandler CustomerPageButtonClicked;
        void SetTextToDisplay();
        void SetButtonExplaination();
        void DisableCustomerButton();
    }
}
