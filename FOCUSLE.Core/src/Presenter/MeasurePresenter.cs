/*
 * Drives the measuring page. Activation fills the view from PageInfo, attaches device handlers and
 * runs InitializeAsync, which loads settings and calibration and then, on a worker thread, sets up
 * projection mapping and connects the external device. After that, device events move the
 * projection between a reading-range overlay, a ball marker and shot results, with a flag to hold
 * the reading range back after a shot. Deactivation detaches the handlers and, on a worker thread,
 * destroys the mapping and disconnects. A lost connection runs a dialog loop that offers
 * reconnect, settings or exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using CertificationWrapper.Parameter;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.Util;
using FOCUSLE.View;

namespace FOCUSLE.Presenter
{
    public class MeasurePresenter : IPagePresenter
    {
        public event EventHandler<PanelChangeEventArgs> PanelChangeEvent;
        public event EventHandler ExitButtonClicked;
        public event EventHandler UserCancelRequested; //キャンセルされて、終了する

        public event EventHandler ForcedTermination;         // 強制終了
        public event EventHandler SettingCalibStart;
        public event EventHandler SettingCalibCompleted;

        private readonly ILogger _logger;
        private readonly IMeasureView _view;
        private readonly IExtDevice _extDevice;
        private readonly IProjectionMapping _projectionMapping;
        /// <summary>
        /// Updated from the loaded AppSettings on each InitializeAsync.
        /// </summary>
        private MeasurementSetting _measurementSetting;
        /// <summary>
        /// Loaded from AppSettings.VisibleItems and passed with every shot to ShowShot.
        /// </summary>
        private List<int> _visibleMeasurements;
        private readonly IModelRepository<AppSettings> _appSettingRepo;
        private readonly IModelRepository<CalibrationInfo> _calibrationRepo;
        /// <summary>
        /// Passed to the view on activation to show or hide the test-shot button.
        /// </summary>
        private readonly bool _showTestShot;
        /// <summary>
        /// Defaults to true and is replaced from settings on each InitializeAsync. It selects the
        /// calibration config and is copied onto every shot.
        /// </summary>
        public bool RightStance = true;
        
        /// <summary>
        /// Loaded by InitializeAsync, then read by BallNotFound, OnBallStatus and ReadingRange.
        /// </summary>
        private CalibrationInfo _calibration_param;
        private PageInfo _pageInfo;
        /// <summary>
        /// Device name and serial joined by a space. It is used for the first connect, for
        /// reconnects and in the disconnect message.
        /// </summary>
        private string _device;
        private string _activationCode;
        /// <summary>
        /// While true, OnStanceChanged returns at once, so stance values that the presenter itself
        /// writes to the view are ignored.
        /// </summary>
        private bool _suppressStanceCheckedChanged;
        /// <summary>
        /// When true, both device initializations put a different RestApiURL on the certification
        /// info.
        /// </summary>
        private readonly bool _dev;
        
        /// <summary>
        /// Set false by OnShot and true again when a ball is found or on termination. While false,
        /// BallNotFound leaves the projection unchanged, so a shot result is not replaced when the
        /// ball leaves.
        /// </summary>
        private bool _showReadingRangeEnable = true;        // DisconnectさせたReadingRange表示は遅らせて表示する

        /// <summary>
        /// View events are subscribed here once for the presenter's lifetime. Device events are
        /// attached on each activation and detached on deactivation, exit or disconnect.
        /// </summary>
        public MeasurePresenter(
            IMeasureView view,
            ILogger logger,
            IExtDevice extDevice,
            IModelRepository<AppSettings> appSettingsRepo, 
            IModelRepository<CalibrationInfo> calibrationRepo,
            MeasurementSetting measurementSetting,
            IProjectionMapping projectionMapping,
            bool showTestShot,
            bool dev)
        {            
            _view = view;
            _extDevice = extDevice;
            _projectionMapping = projectionMapping;
            _logger = logger;
            _showTestShot = showTestShot;

            _appSettingRepo = appSettingsRepo;
            _calibrationRepo = calibrationRepo;
            _measurementSetting = measurementSetting;
            _dev = dev;

            _view.SettingButtonClicked += OnSettingButtonClicked;
            _view.ExitButtonClicked += OnExitButtonClicked;
            _view.TestShotClicked += OnTestShot;
            _view.StanceChanged += OnStanceChanged;
            _view.LinkClicked += OnLinkClicked;
        }

        /// <summary>
        /// The returned task is InitializeAsync's, so its bool result is lost to callers of this
        /// interface method. Failure is reported through ForcedTermination instead.
        /// </summary>
        public Task ActivateAsync(PageInfo pageInfo)
        {
            _pageInfo = pageInfo;
            _view.Notification1 = _pageInfo.GetNotification1();
            _view.Notification2 = _pageInfo.GetNotification2();
            _view.Link1 = _pageInfo.GetLink1();
            _view.SetTextToDisplay();
            _view.ShowTestShot(_showTestShot);
            // Handlers are attached before InitializeAsync, so events raised while connecting
            // already reach this presenter.
            SetExtDeviceEventhandler();
            return InitializeAsync();
        }

        /// <summary>
        /// Handlers are detached before the mapping is destroyed and the device disconnected, so no
        /// device event arrives during teardown.
        /// </summary>
        public Task DeactivateAsync()
        {
            RemoveExtDeviceEventHandler();
            return TerminateAsync();
        }

        /// <summary>
        /// Returns true on success. On any exception it shows an error, raises ForcedTermination
        /// and returns false. Settings and calibration load first and on the calling thread,
        /// because the worker thread needs the config, the activation code and the device name.
        /// </summary>
        public async Task<bool> InitializeAsync()
        {
            _view.ShowProgress(LanguageManager.Instance.GetString("PROCESS_INITIALIZATION") + "...");
            try
            {
                AppSettings app_settings = null;
                // Load fills app_settings through ref, and a false result aborts initialization
                // through the outer catch.
                if (!_appSettingRepo.Load(ref app_settings)) throw new ApplicationException("cannot load settings");
                _measurementSetting.Update(app_settings);           // バレルを設定する
                _visibleMeasurements = app_settings.VisibleItems;
                RightStance = app_settings.RightStance;
                // Writing RightStance to the view would otherwise be treated as a user change by
                // OnStanceChanged.
                _suppressStanceCheckedChanged = true;
                _view.RightStance = RightStance;
                _suppressStanceCheckedChanged = false;
                
                _activationCode = app_settings.ActivationCode;
                _view.ActivationCode = _activationCode;

                _projectionMapping.SetShotColor(app_settings.ShotColor);

                _calibration_param = null;
                if (!_calibrationRepo.Load(ref _calibration_param)) throw new ApplicationException("cannot load calibaration data");

                // The calibration config is picked for the current stance before the worker thread
                // starts.
                var config = _calibration_param.GetConfig(RightStance);
                // プロジェクションマッピングを初期化
                await Task.Run(() =>
                {
                    try
                    {
                        _logger.Debug("MeasurePresenter.InitializeAsync, _projectionMapping.Initialize()");
                        // Projection mapping is initialized before the device connects, so the
                        // device's first events have a target.
                        _projectionMapping.Initialize(
                            app_settings.ActivationCode,
                            AppCommon.AppName, AppCommon.AppVersion,
                            config,
                            _calibration_param.IsFloorProjection
                        );
                        _logger.Debug("MeasurePresenter.InitializeAsync, ShowPage()");
        
                        _logger.Info("Initialized projection mapping");
                        _device = _calibration_param.ExtDeviceName +" " + _calibration_param.ExtDeviceSN;
                        _logger.Debug("MeasurePresenter.InitializeAsync, _extDevice.Initialize()");
                        var cert = new Information()
                        {
                            ActivationCode = _activationCode,
                            SoftwareName = AppCommon.AppName,
                            SoftwareVersion = AppCommon.AppVersion
                        };
                        // Both this path and the reconnect path in OnDeviceDisconnect build the
                        // same certification info.
                        if (_dev)
                        {
                            cert.RestApiURL = "https://auth-api.example/dev/software_authentication";
                        }
                        _extDevice.Initialize(cert);
                        _extDevice.Connect(_device);
                        _logger.Info("Initialized device : " + _device);
                        _projectionMapping.HidePreview(); //ライン撮像用のライトを消す
                        // Puts the projection in its no-ball state right after connecting. It runs
                        // on the worker thread.
                        BallNotFound();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("MeasurePresenter.InitializeAsync, Exception: " + ex.Message);
                        // Rethrown so that the awaited task faults and the outer catch reports the
                        // error and ends the page.
                        throw ex;
                    }
                });
                return true;
            }
            catch (Exception ex)
            {
                // Handles failures from the loads and from the worker thread alike.
                _logger.Error("MeasurePresenter.InitializeAsync, Exception: " + ex.Message);
                _view.ShowError(LanguageManager.Instance.GetString("MEASURE_INIT_FAILED"));
                ForcedTermination?.Invoke(this,EventArgs.Empty);                        // 終了する
                return false;
            }
            finally
            {
                // Runs on both success and failure, so the progress indicator is always hidden and
                // the log line is written either way.
                _logger.Info("Measure,Initialized");
                _view.HideProgress();
            }
        }

        /// <summary>
        /// Resetting the reading-range flag lets the next activation start by showing the range.
        /// The mapping is destroyed before the device is disconnected, on a worker thread. Unlike
        /// InitializeAsync, errors are not caught here and reach the caller.
        /// </summary>
        public async Task TerminateAsync()
        {
            _showReadingRangeEnable = true;
            _view.ShowProgress(LanguageManager.Instance.GetString("PROCESS_CLOSING") + "...");

            try
            {
                _logger.Debug("Measure.TerminateAsync,start");
                await Task.Run(() =>
                {
                    _projectionMapping.Destroy();
                    _extDevice.Disconnect();
                });
            }
            finally
            {
                _logger.Info("Measure,Terminated");
                _view.HideProgress();
            }
        }

        #region EventHandler

        /// <summary>
        /// Asks the host to switch to the settings panel.
        /// </summary>
        private void OnSettingButtonClicked(object sender, EventArgs e)
        {
            //親画面に切り替え
            PanelChangeEvent?.Invoke(this, new PanelChangeEventArgs(PanelChangeEventArgs.Trigger.PushSettingButton)); // 設定画面に遷移
        }
        /// <summary>
        /// Exits only if the user answers yes. A no answer leaves the page running.
        /// </summary>
        private void OnExitButtonClicked(object sender, EventArgs e)
        {
            _logger.Info("Exit button was pressed.");
            var text = LanguageManager.Instance.GetString("APP_EXIT_MESSAGE");
            if (_view.AskYesNo(text))
            {
                // Handlers are detached before the host is told to exit, so device events stop
                // reaching this presenter.
                RemoveExtDeviceEventHandler();
                ExitButtonClicked?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the no-ball display. With floor projection it shows the reading range and hides the
        /// marker, and otherwise it shows the marker at the centre. It does neither while a shot is
        /// being shown.
        /// </summary>
        private void BallNotFound()
        {
            if (_showReadingRangeEnable)							// DisconnectさせたReadingRange表示は遅らせて表示する
            {
                if (_calibration_param.IsFloorProjection)
                {
                    ReadingRange();										// キャリブレーション中の位置で、リーディングレン时始点ちずをの原点に射影
                    _projectionMapping.HideStandard();
                }
                else
                {
                    _projectionMapping.ShowStandardToCenter(false);
                }

                _logger.Info("Main,Ball disapeared");
            }
            else
            {
                _logger.Info("Main,Ball disapeared, but was shot");
            }
        }

        /// <summary>
        /// When a ball is found it clears the shot and re-enables the reading range. With floor
        /// projection the marker follows the ball's x and z, and otherwise it is fixed at the
        /// centre. An absent ball is handled by BallNotFound.
        /// </summary>
        private void OnBallStatus(object s,BallLocation ball)
        {
            if(ball.IsExist)
            {
                _logger.Info("Main,Found a ball");
                _showReadingRangeEnable = true;
                _projectionMapping.HideShot();

                if(_calibration_param.IsFloorProjection)
                {
                    _projectionMapping.HideReadingRange();
                    _projectionMapping.ShowStandard(ball.x, ball.z, true);			// 射影位置表示	
                    _logger.Debug($"before ballX : {ball.x} ,ballZ : {ball.z}");
                }
                else
                {
                    _projectionMapping.HideStandard();
                    _projectionMapping.ShowStandardToCenter(true);			// 射影位置はセンターに表示	
                }

            }
            else
            {
                BallNotFound();
            }
        }

        /// <summary>
        /// Builds the reading range from the four calibration corners' ideal points. For example, X
        /// values 10, 90, 12 and 88 give min 10, max 90, centre cx 50 and scaleX (80 / 0.8 / 100) =
        /// 1.0, and Y values 0, 60, 5 and 55 give cz 30 and scaleZ (60 / 0.75 / 100) = 0.8.
        /// </summary>
        private void ReadingRange()
        {
            var config = _calibration_param.GetConfig(RightStance);
            var xValues = new float[] {
                config.CalibrationDeviceAndPhysical.RightTop.Ideal.X,
                config.CalibrationDeviceAndPhysical.RightBottom.Ideal.X,
                config.CalibrationDeviceAndPhysical.LeftTop.Ideal.X,
                config.CalibrationDeviceAndPhysical.LeftBottom.Ideal.X
            };
            // Corner order does not matter, because only the extremes of X and of Y are used.
            float maxX = xValues.Max();
            float minX = xValues.Min();

            var zValues = new float[] {
                config.CalibrationDeviceAndPhysical.RightTop.Ideal.Y,
                config.CalibrationDeviceAndPhysical.RightBottom.Ideal.Y,
                config.CalibrationDeviceAndPhysical.LeftTop.Ideal.Y,
                config.CalibrationDeviceAndPhysical.LeftBottom.Ideal.Y
            };
            float maxZ = zValues.Max();
            float minZ = zValues.Min();

            // 中央
            float cx = (maxX + minX) / 2.0f;
            float cz = (maxZ + minZ) / 2.0f;

            // スケール
            float scaleX = Math.Abs(minX - maxX) / 0.8f / 100.0f;       // 200起点、幅80%、cm->階調
            // Math.Abs keeps both scales non-negative, and they are zero if all corners share a
            // coordinate.
            float scaleZ = Math.Abs(minZ - maxZ) / 0.75f / 100.0f;

            _projectionMapping.ShowReadingRange(cx, cz, scaleX, scaleZ);
        }

        /// <summary>
        /// Clears the reading range, tags the shot with the current stance and shows it with the
        /// visible measurements. Clearing the flag then stops BallNotFound from overwriting the
        /// result.
        /// </summary>
        private void OnShot(object s, ShotInfo shot)
        {
            _projectionMapping.HideReadingRange();
            _logger.Info("Main,Detected a shot");
            shot.shot.RightStance = RightStance;
            _projectionMapping.ShowShot(shot,_visibleMeasurements);
            _showReadingRangeEnable = false;                        // DisconnectさせたReadingRange表示は遅らせて表示する
        }

        /// <summary>
        /// Lets a user pick a file, by default a .json one, and passes its path to the device's
        /// TestShot. A cancelled dialog does nothing.
        /// </summary>
        private void OnTestShot(object s,EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Json Files (*.json)|*.json|All Files (*.*)|*.*";
            openFileDialog.Title = "Select a File";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                _extDevice.TestShot(openFileDialog.FileName);
            }
            // The dialog is disposed on both paths, but not if ShowDialog or TestShot throws.
            openFileDialog.Dispose();
        }
        /// <summary>
        /// On yes, saves the view's new stance to settings and asks the host to change panel, and
        /// the presenter's own RightStance is reloaded on the next InitializeAsync. On no, it flips
        /// the view back to the previous value.
        /// </summary>
        private void OnStanceChanged(object s, EventArgs ea)
        {
            // Skips the stance changes that InitializeAsync and the no branch below make
            // themselves.
            if (_suppressStanceCheckedChanged)
                return;
            var text = LanguageManager.Instance.GetString("BAY_CHANGE_COMFIRMATION");

            if (_view.AskYesNo(text))
            {
                _logger.Info("Initiate stance change processing.");

                // A fresh AppSettings is loaded, and the Load result is not checked before
                // RightStance is changed and saved.
                AppSettings app_settings = new AppSettings();
                _appSettingRepo.Load(ref app_settings);
                app_settings.RightStance = _view.RightStance;
                _appSettingRepo.Save(app_settings);

                //親画面に切り替え
                PanelChangeEvent?.Invoke(this, new PanelChangeEventArgs(PanelChangeEventArgs.Trigger.StanceChanged)); // 設定画面に遷移
            }
            else
            {
                // Guarded, so undoing the toggle does not ask the question again.
                _suppressStanceCheckedChanged = true;
                _view.RightStance = !_view.RightStance;
                _suppressStanceCheckedChanged = false;
            }
        }

        /// <summary>
        /// UseShellExecute makes the link open through the shell's associated program rather than
        /// as an executable path.
        /// </summary>
        private void OnLinkClicked(object s,EventArgs e)
        {
            ProcessStartInfo proc = new ProcessStartInfo();
            proc.FileName = _view.Link1;
            proc.UseShellExecute = true;

            Process.Start(proc);
        }
        /// <summary>
        /// Subscribes to shots, ball status and disconnects. Each call adds the handlers again, so
        /// it must be paired with RemoveExtDeviceEventHandler.
        /// </summary>
        private void SetExtDeviceEventhandler()
        {
            _extDevice.OnShot += OnShot;    // 計測器から撮像イベント
            _extDevice.OnBallStatus += OnBallStatus;      // ボール状態
            _extDevice.OnDisconnect += OnDeviceDisconnect;
        }
        private void RemoveExtDeviceEventHandler()
        {
            _extDevice.OnShot -= OnShot;
            _extDevice.OnBallStatus -= OnBallStatus;
            _extDevice.OnDisconnect -= OnDeviceDisconnect;
        }

        /// <summary>
        /// Detaches handlers and clears all overlays, then asks the user what to do until a choice
        /// completes without an exception.
        /// </summary>
        private void OnDeviceDisconnect(object s,EventArgs e)
        {
            _logger.Info("Communication with the device has been lost.");
            // Removed first, so no shot or ball event arrives while the dialog is open or during
            // reconnect.
            RemoveExtDeviceEventHandler();
            _projectionMapping.HideReadingRange();
            _projectionMapping.HideShot();
            _projectionMapping.HideStandard();


            // Cancel raises UserCancelRequested and No opens settings, and both then leave the
            // loop. Yes reconnects. An exception in any branch logs the error and asks again.
            while (true)
            {
                try
                {
                    var text = LanguageManager.Instance.GetString("MEASURE_DEVICE_DISCONNECT");

                    var selectCommand = _view.AskYesNoCancel(string.Format(text, _device));

                    // The device name fills the placeholder in the localized message.
                    if (selectCommand == System.Windows.Forms.DialogResult.Cancel)
                    {
                        _logger.Info("Process Cancel. Exiting the Application");
                        UserCancelRequested?.Invoke(this, EventArgs.Empty);
                    }
                    else if (selectCommand == System.Windows.Forms.DialogResult.Yes)
                    {
                        _view.ShowProgress(LanguageManager.Instance.GetString("MEASURE_DEVICE_RECONNECT") + "...");
                        //デバイス再接続
                        var cert = new Information()
                        {
                            ActivationCode = _activationCode,
                            SoftwareName = AppCommon.AppName,
                            SoftwareVersion = AppCommon.AppVersion
                        };
                        if (_dev)
                        {
                            cert.RestApiURL = "https://auth-api.example/dev/software_authentication";
                        }
                        // Handlers are attached again only after Connect returns, so a failed
                        // attempt leaves them detached for the next try.
                        _extDevice.Initialize(cert);
                        _extDevice.Connect(_device);
                        _logger.Info("Reconnection with " + _device + " successful.");
                        SetExtDeviceEventhandler();
                        _view.HideProgress();
                        BallNotFound();
                    }
                    else
                    {
                        // The No answer leads to the settings panel.
                        PanelChangeEvent?.Invoke(this, new PanelChangeEventArgs(PanelChangeEventArgs.Trigger.PushSettingButton)); // 設定画面に遷移
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                    _view.HideProgress();
                    // The loop repeats, so the question is shown again after a failure.
                    continue;
                }
                // Reached only when a branch completed without throwing.
                break;

            }
            


        }

        #endregion
    }
}
