/*
 * Lists the devices the device interface finds and stores the chosen one in the shared Info as a
 * name and a serial. Every activation and every Refresh rescans, and Next will not advance until a
 * device is selected.
 */
using System;
using CalibrationLE.Interfaces.Views;
using FOCUSLE.Integration;
using FOCUSLE.Util;

namespace CalibrationLE.Presenters.Pages
{
    /// <summary>
    /// 見つかった計測器を一覧し、使う計測器を選ぶ
    /// </summary>
    public class ExtDeviceSelectionPresenter : IPagePresenter
    {
        private readonly IExtDeviceSelectionView _view;
        private readonly IExtDevice _extDevice;
        private readonly ILogger _logger;
        private CalibrationPageData _data;

        public ExtDeviceSelectionPresenter(IExtDeviceSelectionView view, IExtDevice extDevice, ILogger logger)
        {
            _view = view;
            _extDevice = extDevice;
            _logger = logger;

            _view.RefreshClicked += (s, e) => Rescan();
            _view.DeviceSelectionChanged += (s, e) => _logger.Info("Device selected " + _view.SelectedDevice);
        }

        public void Activate(CalibrationPageData data)
        {
            _data = data;
            Rescan();
        }

        public bool Next()
        {
            // "名前 シリアル番号"
            string device = _view.SelectedDevice;
            if (device == null)
            {
                _view.ShowError(LanguageManager.Instance.GetString("CALIB_DEVICE_NOT_SELECTED"));
                return false;
            }
            // Splits at the last space so names can contain spaces: "Unit A 1234" gives the name
            // "Unit A" and the serial "1234". With no space, LastIndexOf gives -1, so the name is
            // empty and the serial is the whole string.
            int space = device.LastIndexOf(' ');
            _data.Info.ExtDeviceName = device.Substring(0, Math.Max(0, space));
            _data.Info.ExtDeviceSN = device.Substring(space + 1);
            return true;
        }

        public void Deactivate()
        {
        }

        private void Rescan()
        {
            _view.ShowDeviceSearching();
            _view.DeviceList = _extDevice.GetDevices();
            // Reselects the previously stored device when it is still in the new list.
            string saved = $"{_data.Info.ExtDeviceName} {_data.Info.ExtDeviceSN}";
            if (_view.DeviceList.Contains(saved))
            {
                _view.SelectedDevice = saved;
            }
            _view.HideDeviceSearching();
        }
    }
}
