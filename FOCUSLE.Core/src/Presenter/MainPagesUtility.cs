/*
 * Launches the external calibration program and reports when it has finished. StartCalibration
 * reads the current AppSettings, builds the command line and starts the process through a process
 * manager from the factory; the manager's exit event disposes it and raises CalibrationCompleted.
 * Start failures caught here also raise CalibrationCompleted immediately, so a listener that
 * disabled the UI at start gets its completion signal on both the exit path and the failure path.
 */
using System;
using System.Collections.Generic;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.Util;
using System.Windows.Forms;

namespace FOCUSLE.Presenter
{
    
    /// <summary>
    /// MainPresenterから呼ばれるメソッド群
    /// </summary>
    public class MainPagesUtility
    {
        private readonly ILogger _logger;
        private readonly IExtDevice _extDevice;
        private readonly IModelRepository<AppSettings> _appSettingRepo;
        private readonly IModelRepository<CalibrationInfo> _calibInfoRepo;

        AppSettings _appSettingData;
        private IProcessManagerFactory _processManagerFactory;
        private IProcessManager _processManager;

        public event EventHandler CalibrationCompleted;
        public MainPagesUtility(IExtDevice extDevice,
                            ILogger logger,
                            IModelRepository<AppSettings> modelRepository,
                            IModelRepository<CalibrationInfo> calibInfoRepo,
                            IProcessManagerFactory processManagerFactory)
        {
            _extDevice = extDevice;
            _logger = logger;
            _appSettingRepo = modelRepository;
            _calibInfoRepo = calibInfoRepo;
            _processManagerFactory = processManagerFactory;
        }

        /// <summary>
        /// メニューからキャリブレーションが開始された時、
        /// キャリブレーションソフトを起動し、完了イベントを待つ
        /// </summary>
        public void StartCalibration()
        {
            string filename = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalibrationLE.exe");
            // Indexed by the numeric DispLanguage value, so the order of GetLanguages must match
            // that enum.
            string[] Languages = LanguageId.GetLanguages();
            _appSettingData = new AppSettings();
            _appSettingRepo.Load(ref _appSettingData);
            // Arguments in order: quoted projection manager path, activation code, language id,
            // quoted calibration file path and the lower-cased text of RightStance; the paths are
            // quoted so spaces in them survive as single arguments.
            var argument = new List<string>
            {
               "\"" + AppConfig.ProjectionManagerExePath() + "\"",
                _appSettingData.ActivationCode,
                Languages[(int)_appSettingData.DispLanguage],
                "\"" + AppConfig.GetCalibrationFilePath() + "\"",
                _appSettingData.RightStance.ToString().ToLower(),
               
            };

            try
            {
                // The manager is kept in a field because the exit handler needs it to dispose the
                // process afterwards.
                _processManager = _processManagerFactory.CreateProcessManager(filename, argument, 1000);
                _processManager.OnExit += CalibrationProcess_Exit;
                _processManager.Start();
            }
            catch (ProcessManagerException e)
            {
                _logger.Error("Failed to start CalibrationLE,ProcessManagerException," + e.Message);
                CalibrationCompleted?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                _logger.Error("Failed to start CalibrationLE," + e.Message);
                CalibrationCompleted?.Invoke(this, EventArgs.Empty);
            }
        }

        private void CalibrationProcess_Exit(Object sender, EventArgs e)
        {
            //キャリブレーションソフトが終了した時の処理
            _processManager.Dispose();
            CalibrationCompleted?.Invoke(this, EventArgs.Empty);
        }


    }
}
