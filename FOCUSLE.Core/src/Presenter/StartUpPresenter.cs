/*
 * Drives application startup in four stages: settings and language, activation code, calibration
 * file, and external display and device connection. Each stage reports its progress on the view's
 * status panel. ActivateAsync stores the PageInfo and starts RunAsyncTask, which loads or creates
 * settings, authenticates and then calls straight into the calibration check. Calibration runs
 * through MainPagesUtility with a completion handler that removes itself. The private events
 * CalibrationCompleted and DisplayConnectSuccess chain the later stages into
 * StartDisplayConnectCheck and StartUpProcessCompleted, which raises PanelChangeEvent. Cancelling
 * a dialog raises UserCancelRequested. The stages share _appSettingData, _calibrationInfo and
 * _pageInfo.
 */
using FOCUSLE.Core.View.MainPages;
using FOCUSLE.Util;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.View;
using System;
using System.Linq;
using Projection.WrapperDirect.Parameter;
using System.Windows.Forms;
using System.Threading.Tasks;
using CertificationWrapper.Parameter;

namespace FOCUSLE.Presenter
{

    public class StartUpPresenter : IPagePresenter
    {
        private readonly IStartUpView _view;
        private readonly ILogger _logger;

        private readonly IModelRepository<AppSettings> _appSettingRepo;
        private readonly IModelRepository<CalibrationInfo> _calibInfoRepo;

        private readonly MainPagesUtility _mainPagesUtil;
        private readonly IChildViewFactory _childViewFactory;

        private readonly IAuthenticator _authenticator;

        private readonly IExtDevice _extDevice;

        /// <summary>
        /// When true, the device initialization request uses a different REST endpoint.
        /// </summary>
        private readonly bool _dev;

        /// <summary>
        /// Loaded in RunAsyncTask and reloaded before the device check; its RightStance may be
        /// switched and saved after calibration.
        /// </summary>
        private AppSettings _appSettingData;
        private CalibrationInfo _calibrationInfo;

        /// <summary>
        /// Set by ActivateAsync; receives the notification and customer page link from
        /// authentication for use by other pages.
        /// </summary>
        private PageInfo _pageInfo;

        public event EventHandler<PanelChangeEventArgs> PanelChangeEvent;
        public event EventHandler ExitButtonClicked;
        public event EventHandler UserCancelRequested;
        public event EventHandler ForcedTermination;
        public event EventHandler SettingCalibStart;
        public event EventHandler SettingCalibCompleted;

        /// <summary>
        /// Private stage-chaining events, each wired once in the constructor to the next stage's
        /// method.
        /// </summary>
        private event EventHandler CalibrationCompleted;
        private event EventHandler DisplayConnectSuccess;
        public StartUpPresenter(
            IStartUpView view,
            ILogger logger,
            IModelRepository<AppSettings> modelRepository,
            IModelRepository<CalibrationInfo> calibInfoRepo,
            MainPagesUtility mainPagesUtil,
            IAuthenticator authenticator,
            IExtDevice extDevice,
            IChildViewFactory childViewFactory,
            bool dev
            )
        {
            _view = view;
            _logger = logger;

            _appSettingRepo = modelRepository;
            _calibInfoRepo = calibInfoRepo;

            _mainPagesUtil = mainPagesUtil;

            _authenticator = authenticator;

            _extDevice = extDevice;

            _childViewFactory = childViewFactory;

            _dev = dev;

            CalibrationCompleted += this.StartDisplayConnectCheck;
            DisplayConnectSuccess += this.StartUpProcessCompleted;
        }

        public Task DeactivateAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The authenticator fills the supplied result object; RunAsyncTask treats ErrorCode 0 as
        /// success.
        /// </summary>
        public AuthenticateResult StartAuthentication(string activation_codec)
        {
            var result = new AuthenticateResult();
            _authenticator.Authenticate(activation_codec, AppCommon.AppVersion, result);
            return result;
        }

        private async Task RunAsyncTask()
        {

            // A fresh instance serves as the ref target; if no settings can be loaded, the
            // language dialog runs and the settings are loaded again afterwards.
            _appSettingData = new AppSettings();

            if (_appSettingRepo.Load(ref _appSettingData) == false)
            {
                _logger.Info("Run language selection");
                // Excute language selection
                ILanguageSelectionView languageSelectionView = await _childViewFactory.createLanguageSelectionViewAsync(_view);
                var languageSelectionPresenter = new LanguageSelectionPresenter(languageSelectionView, _logger, _appSettingRepo);
                await languageSelectionView.ShowDialogAsync();
                _appSettingRepo.Load(ref _appSettingData);
            }
            else
            {
                _logger.Info($"Language is {_appSettingData.DispLanguage}");
            }
            // Replaces the English set in ActivateAsync with the stored language before the
            // startup texts are redrawn.
            LanguageManager.Instance.CurrentLanguage = _appSettingData.DispLanguage;
            LanguageManager.Instance.LoadLanguage(LanguageManager.Instance.CurrentCultureName);
            _view.TitleText = LanguageManager.Instance.GetString("[TITLE]");
            _view.StartUpItemLabelShow();
            _view.UpdateStartUpPanelLabel(StartUpStatus.settingFileCheck, ProcessStatus.STARTSTATUS_COMPLETED);
            _view.UpdateStartUpPanelLabel(StartUpStatus.activationCodeCheck, ProcessStatus.STARTSTATUS_PROGRESS);

            bool activationSucceess = false;
            // With no stored code, authentication is skipped and activationSucceess stays false,
            // so the activation dialog opens.
            if (_appSettingData.ActivationCode != null)
            {
                AuthenticateResult result = StartAuthentication(_appSettingData.ActivationCode);
                _logger.Info($"Activation Failed : ErrorCode {result.ErrorCode}");
                // Code 0 stores the notification and link in PageInfo; the listed codes show a
                // failure dialog and clear the code, ending startup only on Cancel; any other code
                // shows an error and raises ForcedTermination.
                switch (result.ErrorCode)
                {
                    case 0:
                        _pageInfo.SetNotification(result.Notification);
                        _pageInfo.SetCustomerPageLink(result.CustomerPageURL);
                        activationSucceess = true;
                        break;
                    case 11:
                    case 21:
                    case 41:
                    case 42:
                    case 62:
                    case 63:
                        DialogResult result2 = _view.ShowActivationCodeAuthFailed(result.ErrorMessage);
                        // Cleared only in memory here; nothing in this branch saves it.
                        _appSettingData.ActivationCode = null;
                        if (result2 == DialogResult.Cancel)
                        {
                            UserCancelAction();
                            return;
                        }
                        break;
                    default:
                        _view.ShowAuthenticatonFailed(result.ErrorMessage);
                        ForcedTermination?.Invoke(this, EventArgs.Empty);
                        break;
                }
            }
            // Reached when there was no code or authentication did not succeed; the activation
            // dialog has to succeed for startup to continue.
            if(!activationSucceess)
            {
                _view.UpdateStartUpPanelLabel(StartUpStatus.activationCodeCheck, ProcessStatus.STARTSTATUS_RETRY);
                IActivationView activationView = await _childViewFactory.createActivationViewAsync(_view);
                var activationPresenter = new ActivationPresenter(activationView, _logger, _appSettingRepo, _authenticator);
                // A false result from the dialog is treated as a user cancel and ends startup.
                if(await activationView.ShowDialogAsync() == false)
                {
                    UserCancelAction();
                    return;
                }
                // Update page info with latest info
                if(activationPresenter.AuthResult != null)
                {
                    _pageInfo.SetNotification(activationPresenter.AuthResult.Notification);
                    _pageInfo.SetCustomerPageLink(activationPresenter.AuthResult.CustomerPageURL);
                }
                activationPresenter = null;
            }
            _view.UpdateStartUpPanelLabel(StartUpStatus.activationCodeCheck, ProcessStatus.STARTSTATUS_COMPLETED);

            // Called directly, not raised; later stages continue from here or from the calibration
            // completion handler.
            StartCalibrationFileCheck(this, EventArgs.Empty);
        }

        public Task ActivateAsync(PageInfo pageInfo)
        {
            
            // Must be stored before RunAsyncTask starts, because the authentication branch writes
            // the notification and link into it.
            _pageInfo = pageInfo;

            // English is used until the settings file supplies the chosen language.
            LanguageManager.Instance.CurrentLanguage = DispLanguageEnum.ENGLISH;
            _view.StartUpTextInitialize();

            _view.StartUpItemLabelShow();
            _view.UpdateStartUpPanelLabel(StartUpStatus.settingFileCheck, ProcessStatus.STARTSTATUS_PROGRESS);

            // The returned task finishes once RunAsyncTask's chain returns.
            return RunAsyncTask();
        }

        /// <summary>
        /// Three outcomes: no file, or a file not calibrated for the current stance, both start
        /// calibration; otherwise the stage completes at once.
        /// </summary>
        private void StartCalibrationFileCheck(object sender, EventArgs e)
        {
            _view.UpdateStartUpPanelLabel(StartUpStatus.calibrationFileCheck, ProcessStatus.STARTSTATUS_PROGRESS);

           
            // Cleared and passed by ref so that Load fills it.
            _calibrationInfo = null;
            // Check if Calibration File Exist
            if (!_calibInfoRepo.Load(ref _calibrationInfo)) {
                _logger.Info("Not found calibration file .Run calibration");
                PreStartCalibration();
            }
            // Check if Calibration File has setting contents
            else if(!_calibrationInfo.IsCalibrated(_appSettingData.RightStance)) {
                _logger.Info("This stans is not complete calibration , Run calibration");
                PreStartCalibration();
            }
            else
            {
               CalibrationFileFound();
            }
           
        }

        /// <summary>
        /// Unsubscribes first so a retry via PreStartCalibration adds exactly one handler again.
        /// </summary>
        private void StartUpCalibrationOperationCompleted(object sender, EventArgs e)
        {
            _mainPagesUtil.CalibrationCompleted -= StartUpCalibrationOperationCompleted;

            if (_calibInfoRepo.Load(ref _calibrationInfo))
            {
                if (_calibrationInfo.IsCalibrated(_appSettingData.RightStance) == false)
                {
                    // Example: RightStance is true but only the left stance is calibrated, so
                    // RightStance becomes false, is saved, and the stage completes without asking
                    // the user.
                    bool right = !_appSettingData.RightStance;
                    if (_calibrationInfo.IsCalibrated(right) == true)
                    {
                        _appSettingData.RightStance = right;
                        _appSettingRepo.Save(_appSettingData);
                        CalibrationFileFound();
                        return;
                    }
                    // Retry recalibrates, Cancel ends startup, and any other result falls through
                    // to CalibrationFileFound below.
                    DialogResult result = _view.ShowCalibrationRetry(_appSettingData.RightStance);
                    if (result == DialogResult.Retry)
                    {
                        _logger.Info("The calibration file has not been completed");
                        _view.UpdateStartUpPanelLabel(StartUpStatus.calibrationFileCheck,
                        ProcessStatus.STARTSTATUS_RETRY);

                        PreStartCalibration();
                        return;
                    }

                    if (result == DialogResult.Cancel)
                    {
                        UserCancelAction();
                        return;
                    }
                }
            }
            else
            {
                // There is still no file after calibration: anything other than Cancel calibrates
                // again.
                _logger.Info("I couldn't find the calibration file");
                if (_view.ShowCalibrationRetry(_appSettingData.RightStance) == DialogResult.Cancel)
                {
                    UserCancelAction();
                    return;
                }
                PreStartCalibration();
                return;
            }

            CalibrationFileFound();
        }
        /// <summary>
        /// Subscribe before starting so the completion is not missed;
        /// StartUpCalibrationOperationCompleted removes the subscription.
        /// </summary>
        private void PreStartCalibration()
        {
            _mainPagesUtil.CalibrationCompleted += StartUpCalibrationOperationCompleted;
            _mainPagesUtil.StartCalibration();
        }

        /// <summary>
        /// Raising CalibrationCompleted moves on to StartDisplayConnectCheck.
        /// </summary>
        private void CalibrationFileFound()
        {
            _logger.Info("Calibration info file exists");
            _view.UpdateStartUpPanelLabel(StartUpStatus.calibrationFileCheck,
                ProcessStatus.STARTSTATUS_COMPLETED);

            CalibrationCompleted?.Invoke(this, EventArgs.Empty);
        }


        /// <summary>
        /// True only if some screen matches all four bounds exactly. For example, a saved display
        /// at X=1920, Y=0, 1280x800 no longer matches once that screen's resolution or position
        /// changes.
        /// </summary>
        bool DisplayExists(Projection.WrapperDirect.Parameter.Display display)
        {
            foreach (Screen screen in Screen.AllScreens)
            {
                _logger.Debug($"Check Items X:{screen.Bounds.X} , Y {screen.Bounds.Y} , Width:{screen.Bounds.Width} , Height{screen.Bounds.Height}");
                _logger.Debug($"Info Items X:{display.X} , Y {display.Y} , Width:{display.Width} , Height{display.Height}");

                if (display.X == screen.Bounds.X)
                {
                    if (display.Y == screen.Bounds.Y)
                    {
                        if (display.Width == screen.Bounds.Width)
                        {
                            if (display.Height == screen.Bounds.Height)
                            {                       
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        // Check if projector and external devices are connected.
        private void StartDisplayConnectCheck(object sender, EventArgs e)
        {
            _view.UpdateStartUpPanelLabel(StartUpStatus.deviceConnectCheck, ProcessStatus.STARTSTATUS_PROGRESS);
            // Reloaded so that a stance switch saved after calibration is used here.
            _appSettingRepo.Load(ref _appSettingData);

            var right = _appSettingData.RightStance;
            // Falls back to the other stance's configuration when the current one has none.
            if (_calibrationInfo.GetConfig(right) == null) right = !right;
            Projection.WrapperDirect.Setting.Configuration savedConfig = _calibrationInfo.GetConfig(right);
            // No configuration for either stance: anything other than Cancel drops to the
            // recalibration at the end of this method.
            if (savedConfig == null)
            {
                _logger.Info($"Calibration Info has no configuration. right={right}");
                _view.UpdateStartUpPanelLabel(StartUpStatus.deviceConnectCheck,
                    ProcessStatus.STARTSTATUS_FAILED);
                if (_view.ShowCalibrationRetry(_appSettingData.RightStance) == DialogResult.Cancel)
                {
                    _logger.Info($"User cancel calibration due to no config");
                    UserCancelAction();
                    return;
                }

                _logger.Info($"Proceed calibration due to no config");
            }
            else if (!DisplayExists(savedConfig.Display))
            {
                _logger.Info($"Display doesn't exist. x={savedConfig.Display.X}");

                _view.UpdateStartUpPanelLabel(StartUpStatus.deviceConnectCheck,
                    ProcessStatus.STARTSTATUS_FAILED);

                // Anything other than Cancel continues to recalibration below.
                if (_view.ShowDisplayNotConnect() == DialogResult.Cancel)
                {
                    _logger.Info($"User cancel calibration due to no display");
                    UserCancelAction();
                    return;
                }

                _logger.Info($"Proceed calibration due to no display");
            }
            else
            {
                // need to reconnect ext devices(SMA) if deivces are not detected.
                string mainDeviceInfo = $"{_calibrationInfo.ExtDeviceName} {_calibrationInfo.ExtDeviceSN}";
                // Identifies the software and activation code to the external device layer before
                // devices are listed.
                var certinfo = new CertificationWrapper.Parameter.Information()
                {
                    ActivationCode = _appSettingData.ActivationCode,
                    SoftwareName = AppCommon.AppName,
                    SoftwareVersion = AppCommon.AppVersion
                };

                if (_dev)
                {
                    certinfo.RestApiURL = "https://auth-api.example/dev/software_authentication";
                }
                _extDevice.Initialize(certinfo);

                // Yes repeats the device lookup, No breaks out to recalibration, and any other
                // answer cancels startup.
                while (true)
                {
                    // The device list must contain the exact "name serial" string built from the
                    // calibration file.
                    if (_extDevice.GetDevices().Contains(mainDeviceInfo))
                    {
 
                        this.DisplayConnectSuccess?.Invoke(this, EventArgs.Empty);
                        return;
                    }
     
                    // external device has problem
                    _view.UpdateStartUpPanelLabel(StartUpStatus.deviceConnectCheck,
                        ProcessStatus.STARTSTATUS_FAILED);

                    DialogResult retryResult = _view.ShowExtDeviceNotFound(mainDeviceInfo);

                    if (retryResult == DialogResult.Yes)
                        continue; // DialogResult.Yes means retry

                    if (retryResult == DialogResult.No)
                    {
                        _logger.Info($"Proceed calibration due to no ext device");
                        break;
                    }

  
                    _logger.Info($"User cancel calibration due to no ext device");
                    UserCancelAction();
                    return;
                }
            }

            // Every failed check that the user does not cancel ends here: calibration restarts,
            // and its completion runs these checks again.
            _logger.Info($"Proceed calibration");
            _view.UpdateStartUpPanelLabel(StartUpStatus.calibrationFileCheck, ProcessStatus.STARTSTATUS_RETRY);

            PreStartCalibration();
        }
        

        // End of all start up process
        private void StartUpProcessCompleted(object sender, EventArgs e)
        {

            // Final stage: marks the device check complete and asks for the startup panel to be
            // replaced.
            _view.UpdateStartUpPanelLabel(StartUpStatus.deviceConnectCheck,
                    ProcessStatus.STARTSTATUS_COMPLETED);

            PanelChangeEvent?.Invoke(this, new PanelChangeEventArgs(PanelChangeEventArgs.Trigger.StartUpCompleted));
        }

        /// <summary>
        /// Only raises UserCancelRequested; the subscriber carries out the exit.
        /// </summary>
        private void UserCancelAction()
        {
            _logger.Info("Process Cancel. Exiting the Application");
            UserCancelRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
