/*
 * Contract for the page that lists the measuring devices that were found. The presenter fills
 * DeviceList, reads or preselects SelectedDevice, and shows a searching indicator around each
 * rescan.
 */
using System;
using System.Collections.Generic;
using CalibrationLE.Views.Pages;

namespace CalibrationLE.Interfaces.Views
{
    /// <summary>
    /// 計測器の選択
    /// </summary>
    public interface IExtDeviceSelectionView : IWizardPageView
    {
        List<string> DeviceList { get; set; }
        string SelectedDevice { get; set; }

        event EventHandler DeviceSelectionChanged;
        event EventHandler RefreshClicked;

        void ShowDeviceSearching();
        void HideDeviceSearching();
    }
}
