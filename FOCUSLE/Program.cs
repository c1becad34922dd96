/*
 * Starts the application. It reads system.json for developer options, sets up UDP logging to a
 * local receiver, creates the settings and calibration repositories, and builds and runs the main
 * window. Any exception that reaches Main ends the program with a bilingual error box.
 * CreateMainForm is where the pages, presenters and shared objects are created and wired together,
 * so adding a page means extending both lists in the same order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.Presenter;
using FOCUSLE.Util;
using FOCUSLE.View;

namespace FOCUSLE
{
    public static class Program
    {
        private static InternalSettings GetInternalSettings()
        {
            // When system.json is absent the defaults stand, leaving LogLevel at 1 and both
            // developer flags off.
            InternalSettings sett = new InternalSettings();
            string fpath = System.IO.Path.Combine(AppConfig.GetConfigurationFolderPath(), "system.json");
            if (System.IO.File.Exists(fpath))
            {
                // A NullLogger is used because the real logger's level comes from this very file
                // and has not been set up yet.
                ModelRepository<InternalSettings> rep = new ModelRepository<InternalSettings>(fpath, new NullLogger());
                rep.Load(ref sett);
            }
            return sett;
        }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                InternalSettings setting = GetInternalSettings();
                TransferLogger logger = new TransferLogger();
                // Logs go to UDP port 55111 on the local machine, at the level read from
                // system.json.
                logger.Initialize("127.0.0.1", 55111, (Wrapper.Transfer.LoggingLevel)setting.LogLevel);
                logger.Info("----Start----");

                var appSettingsRepo = new ModelRepository<AppSettings>(AppConfig.GetAppSettingsFilePath(), logger);
                var calibInfoRepo = new CalibrationInfoRepository(AppConfig.GetCalibrationFilePath(), logger);

                // Run blocks until the main form closes. Only values of exactly 1 turn on the
                // development server and test-shot options.
                Application.Run(CreateMainForm(logger, appSettingsRepo, calibInfoRepo, setting.Auth == 1, setting.TestShot == 1));
                logger.Info("---- End ----");
            }
            catch (Exception e)
            {
                string errorMsg = "An unrecoverable error has occurred. The application will now close. Please try reinstalling the application.\n続行不可能なエラーが発生しました。アプリケーションを終了します。お手数ですが、アプリケーションの再インストールをお試しください。";
                // After the message box, Main returns, which ends the program.
                MessageBox.Show(errorMsg + "\n" + e.Message, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ページ、Presenter、計測器、投影を生成して結び付けたMainウィンドウ
        /// </summary>
        public static MainForm CreateMainForm(ILogger logger, IModelRepository<AppSettings> appSettingsRepo,
                                              IModelRepository<CalibrationInfo> calibInfoRepo, bool dev, bool showTestShot)
        {
            var startUpPage = new StartUpPage();
            var measurePage = new MeasurePage();
            var settingPage = new SettingPage();
            // The page order here must match the order of the presenter list below.
            var form = new MainForm(new List<UserControl> { startUpPage, measurePage, settingPage });

            // 計測器はここ(UIスレッド、最初のコントロールの後)で作り、イベントをUIスレッドで受ける
            var measurementSetting = new MeasurementSetting();
            // The same MeasurementSetting instance goes to FssDevice and MeasurePresenter, so a
            // change made through one is visible to the other.
            var extDevice = new FssDevice(measurementSetting);
            var projectionMapping = new ProjectionMapping(logger, AppConfig.ProjectionManagerExePath(), true, dev);
            // mainPagesUtil and childViewFactory are shared between presenters, as are extDevice
            // and both repositories.
            var mainPagesUtil = new MainPagesUtility(extDevice, logger, appSettingsRepo, calibInfoRepo, new ProcessManagerFactory());
            var childViewFactory = new ChildViewFactory();

            // パネル順: スタートアップ 0、計測 1、設定 2
            var pagePresenters = new List<IPagePresenter>
            {
                new StartUpPresenter(startUpPage, logger, appSettingsRepo, calibInfoRepo, mainPagesUtil, new Authenticator(), extDevice, childViewFactory, dev),
                new MeasurePresenter(measurePage, logger, extDevice, appSettingsRepo, calibInfoRepo, measurementSetting, projectionMapping, showTestShot, dev),
                new SettingPresenter(settingPage, logger, appSettingsRepo, new ConfigureVisibleMeasurementsForm(), childViewFactory, mainPagesUtil)
            };
            var presenter = new MainPresenter(form, logger, extDevice, appSettingsRepo, pagePresenters, projectionMapping);
            presenter.InitializeView();
            return form;
        }
    }
}
