/*
 * Entry point that starts the calibration wizard once per machine. It takes a named global mutex
 * without waiting and opens the wizard only when it gets the mutex. It reads internal settings,
 * builds the projection mapping, the device object, 13 page views and 13 page presenters, and
 * hands them all to a wizard presenter around one form. All presenters share one
 * `ProjectionMapping`, one `FssDevice` and one logger. Startup or run-time failures end in a
 * bilingual error box and an event-log entry, and the mutex is released on the way out.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOCUSLE.Model;
using CalibrationLE.View;
using CalibrationLE.Views.Pages;
using CalibrationLE.Presenters.Pages;
using FOCUSLE.Util;
using FOCUSLE.Integration;
using CalibrationLE.Presenter;
using System.Linq;
using System.Diagnostics;
using System.Threading;

namespace CalibrationLE
{
	static class Program
	{
		private static DisplaySelectionPage _view1;
		private static ProjectorCalibrationPage _view2;
		private static ExtDeviceSelectionPage _view3;
		private static ExtDeviceCalibrationPage _view4;
		private static ExtDeviceCalibrationPage _view5;
		private static ExtDeviceCalibrationPage _view6;
		private static ExtDeviceCalibrationPage _view7;
		private static DisplaySelectionPage _view21;
		private static ProjectorCalibrationPage _view22;
		private static ExtDeviceCalibrationPage _view24;
		private static ExtDeviceCalibrationPage _view25;
		private static ExtDeviceCalibrationPage _view26;
		private static ExtDeviceCalibrationPage _view27;
		private static IProjectionMapping _projectionMapping;
		private static DisplaySelectionPresenter _subpresenter1;
		private static ProjectorCalibrationPresenter _subpresenter2;
		private static ExtDeviceSelectionPresenter _subpresenter3;
		private static ExtDeviceCalibrationPresenter _subpresenter4;
		private static ExtDeviceCalibrationPresenter _subpresenter5;
		private static ExtDeviceCalibrationPresenter _subpresenter6;
		private static ExtDeviceCalibrationPresenter _subpresenter7;
		private static DisplaySelectionPresenter _subpresenter21;
		private static ProjectorCalibrationPresenter _subpresenter22;
		private static ExtDeviceCalibrationPresenter _subpresenter24;
		private static ExtDeviceCalibrationPresenter _subpresenter25;
		private static ExtDeviceCalibrationPresenter _subpresenter26;
		private static ExtDeviceCalibrationPresenter _subpresenter27;

		/// <summary>
		/// Returns default `InternalSettings` when the configuration folder has no "system.json".
		/// Otherwise the repository loads the file into the same instance through `ref`.
		/// </summary>
		private static InternalSettings GetInternalSettings()
		{
			InternalSettings sett = new InternalSettings();
			string fpath = System.IO.Path.Combine(AppConfig.GetConfigurationFolderPath(), "system.json");
			if (System.IO.File.Exists(fpath))
			{
				ModelRepository<InternalSettings> rep = new ModelRepository<InternalSettings>(fpath, new NullLogger());
				rep.Load(ref sett);
			}
			return sett;
		}

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// The "Global\\" prefix makes the name visible across sessions on the machine. `false`
			// means the mutex is not owned on creation, so ownership comes only from the `WaitOne`
			// below.
			System.Threading.Mutex mutex = new System.Threading.Mutex(false, "Global\\VALVIRIACalibrationLE");
			bool hasHandle = false;
			try
			{
				// A timeout of 0 polls and returns at once. It returns false when another process
				// holds the mutex.
				hasHandle = mutex.WaitOne(0, false);
			}
			catch (AbandonedMutexException)
			{
				// An abandoned mutex still grants ownership to this thread, so startup continues.
				hasHandle = true;
			}
			catch
			{ }
			// Any other exception from `WaitOne` leaves `hasHandle` false, and that case is
			// handled like a second running instance.
			if (hasHandle)
			{
				try
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);

					InternalSettings setting = GetInternalSettings();
					TransferLogger logger = new TransferLogger();
					// The level comes straight from the settings value cast to the logging enum.
					// Host and port are fixed.
					logger.Initialize("127.0.0.1", 55111, (Wrapper.Transfer.LoggingLevel)setting.LogLevel);
					logger.Info("----Start----");
					// Only the first four arguments are logged, so `args[4]` never appears here.
					logger.Debug("args=" + String.Join(" ", args.Take(4)));

					// At least five positional arguments are required: mapping file, activation
					// code, display language, calibration file and stance. With fewer, indexing
					// throws and the outer catch shows the error box.
					string filepath = args[0];
					string activationCode = args[1];
					DispLanguageEnum dispLanguage = LanguageManager.GetEnumFromDispStr(args[2]);
					string calibrationFilePath = args[3];
					// Only the exact lowercase string "true" selects right stance. "True" or "1"
					// give false.
					bool rightStance = args[4] == "true";

					// Any nonzero `Auth` turns this flag on. The wizard presenter below gets `Auth
					// == 1` instead, so an `Auth` of 2 gives true here and false there.
					_projectionMapping = new ProjectionMapping(logger, filepath, false, setting.Auth != 0);
					_view1 = new DisplaySelectionPage();
					_view2 = new ProjectorCalibrationPage();
					_view3 = new ExtDeviceSelectionPage();
					_view4 = new ExtDeviceCalibrationPage();
					_view5 = new ExtDeviceCalibrationPage();
					_view6 = new ExtDeviceCalibrationPage();
					_view7 = new ExtDeviceCalibrationPage();
					_view21 = new DisplaySelectionPage();
					_view22 = new ProjectorCalibrationPage();
					_view24 = new ExtDeviceCalibrationPage();
					_view25 = new ExtDeviceCalibrationPage();
					_view26 = new ExtDeviceCalibrationPage();
					_view27 = new ExtDeviceCalibrationPage();
					// The order here must match the `subpresenters` list index for index. Both run
					// 1–7, then 21, 22, 24–27, with no second device-selection page.
					var views = new List<System.Windows.Forms.UserControl> { _view1, _view2, _view3, _view4, _view5, _view6, _view7,
						_view21, _view22, _view24, _view25, _view26, _view27 };

					// A single device instance is shared by every device-related presenter, so
					// connection state set on one page is seen by the others.
					var extDevice = new FssDevice(new MeasurementSetting());
					_subpresenter1 = new DisplaySelectionPresenter(_view1, _projectionMapping, logger, false);
					_subpresenter2 = new ProjectorCalibrationPresenter(_view2, _projectionMapping, logger);
					_subpresenter3 = new ExtDeviceSelectionPresenter(_view3, extDevice, logger);
					_subpresenter4 = new ExtDeviceCalibrationPresenter(_view4, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE, extDevice, _projectionMapping, logger);
					_subpresenter5 = new ExtDeviceCalibrationPresenter(_view5, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_CABLE_CHECK, extDevice, _projectionMapping, logger);
					_subpresenter6 = new ExtDeviceCalibrationPresenter(_view6, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE2, extDevice, _projectionMapping, logger);
					_subpresenter7 = new ExtDeviceCalibrationPresenter(_view7, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_MEASURING, extDevice, _projectionMapping, logger);
					// This is the second display-selection presenter. It differs from
					// `_subpresenter1` only in its final flag, `true`.
					_subpresenter21 = new DisplaySelectionPresenter(_view21, _projectionMapping, logger, true);
					_subpresenter22 = new ProjectorCalibrationPresenter(_view22, _projectionMapping, logger);
					_subpresenter24 = new ExtDeviceCalibrationPresenter(_view24, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE, extDevice, _projectionMapping, logger);
					_subpresenter25 = new ExtDeviceCalibrationPresenter(_view25, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_CABLE_CHECK, extDevice, _projectionMapping, logger);
					_subpresenter26 = new ExtDeviceCalibrationPresenter(_view26, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE2, extDevice, _projectionMapping, logger);
					_subpresenter27 = new ExtDeviceCalibrationPresenter(_view27, ExtDeviceCalibrationPresenter.OPERATION_STATE.ANGLECALIB_MEASURING, extDevice, _projectionMapping, logger);
					var subpresenters = new List<IPagePresenter> { _subpresenter1, _subpresenter2, _subpresenter3, _subpresenter4,
						_subpresenter5, _subpresenter6, _subpresenter7, _subpresenter21, _subpresenter22, _subpresenter24, _subpresenter25, _subpresenter26, _subpresenter27 };

					// The form receives the views before the wizard presenter is built. The wizard
					// presenter then wires the form, views and page presenters together.
					CalibrationForm form = new CalibrationForm(views);
					AppSettings settings = new AppSettings() { ActivationCode = activationCode, DispLanguage = dispLanguage, RightStance = rightStance };
					// The global language is set from the command-line value before the wizard
					// presenter is constructed.
					LanguageManager.Instance.CurrentLanguage = dispLanguage;

					// 集約情報リポジトリを生成
					CalibrationInfoRepository repo = new CalibrationInfoRepository(calibrationFilePath, logger);

					CalibrationWizardPresenter presenter = new CalibrationWizardPresenter(form, views, subpresenters,
						_projectionMapping, extDevice, settings, repo, logger, setting.Auth == 1);

					// This call blocks until the form closes. The end marker is logged only after
					// a normal close.
					Application.Run(form);
					logger.Info("---- End ----");
				}
				catch (Exception e)
				{
					// One message carries English and Japanese text, because the chosen language
					// may not be set up when the failure happens.
					string errorMsg = "An unrecoverable error has occurred. The application will now close. Please try reinstalling the application.\n続行不可能なエラーが発生しました。アプリケーションを終了します。お手数ですが、アプリケーションの再インストールをお試しください。";
					// メッセージ表示
					try
					{
						// The event-log write uses the application name as source. A failure in
						// either the box or the log write is ignored.
						MessageBox.Show(errorMsg, AppCommon.AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						// イベントログに例外メッセージを記録する
						EventLog.WriteEntry(AppCommon.AppName, e.Message, EventLogEntryType.Error);
					}
					catch (Exception)
					{
						// イベントログの書き込みに失敗したら無視して終了する
					}
				}
				finally
				{
					// Release happens only on the path that owns the mutex, whether the run ended
					// normally or by exception.
					mutex.ReleaseMutex();
				}
			}
			else
			{
				// This logger is never initialized with a host or level before use.
				TransferLogger logger = new TransferLogger();
				MessageBox.Show("Another instance is already running.", AppCommon.AppName);
				logger.Info("Another instance is already running.");
			}
		}
	}
}
