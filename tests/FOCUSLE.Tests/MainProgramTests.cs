/*
 * Runs FOCUS LE's start-up, measuring and settings flows on a WinForms UI thread set up by
 * OnUiThread, with the real pages, forms and presenters, and asserts on what they show and save.
 * Each test runs in its own temporary folder, which holds the settings file, the calibration file
 * and the device-input file named by FSS_INPUT. Any modal window the code opens is answered by a
 * timer, in the order the test queued its answers with Answer. Pump drives the message loop until
 * a condition holds. Projection output reaches the console, which is redirected into a writer, and
 * Rendered counts its lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.Presenter;
using FOCUSLE.Util;
using FOCUSLE.View;
using Projection.WrapperDirect.Setting;
using Xunit;

// WinForms、標準出力、FSS_INPUT、LanguageManagerを共有するので、テストは順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FOCUSLE.Tests
{
    /// <summary>
    /// メインプログラムの仕事を、Presenterと本物のViewで動かす。
    /// 認証の後ろの仕事は認証の次の手順から始める(認証を通すクラスは無い)
    /// </summary>
    public class MainProgramTests : IDisposable
    {
        /// <summary>
        /// Reflection flags for the private instance fields and methods that the tests read or call
        /// on forms and presenters.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder and starts
        /// with no settings or calibration file.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly ILogger _log = new NullLogger();
        private readonly ModelRepository<AppSettings> _settings;
        private readonly CalibrationInfoRepository _calibration;
        private readonly StringWriter _renderer = new StringWriter();      // ProjectionMappingが書く行
        /// <summary>
        /// The console writer in place before the constructor redirects output, kept so Dispose can
        /// put it back.
        /// </summary>
        private readonly TextWriter _stdout = Console.Out;
        /// <summary>
        /// Answers for modal windows, consumed first-in, first-out by the timer tick, one answer
        /// for each newly shown modal window.
        /// </summary>
        private readonly Queue<Action<Form>> _answers = new Queue<Action<Form>>();
        private readonly List<string> _messages = new List<string>();       // 表示されたメッセージボックスの文
        private readonly List<IDisposable> _leftOpen = new List<IDisposable>();   // テストの後に閉じる画面と計測器
        /// <summary>
        /// The modal window answered last; the timer skips it until it closes, so a window still
        /// closing is not answered a second time.
        /// </summary>
        private Form _answered;
        private System.Windows.Forms.Timer _timer;
        /// <summary>
        /// Set by the start-up presenter's events in StartAfterLicenceCheck: the trigger name on a
        /// panel change, or "Cancel".
        /// </summary>
        private string _result;

        public MainProgramTests()
        {
            Directory.CreateDirectory(_dir);
            _settings = new ModelRepository<AppSettings>(Path.Combine(_dir, "settings.json"), _log);
            _calibration = new CalibrationInfoRepository(Path.Combine(_dir, "calibration.json"), _log);
            // The device file starts with one device line, so the device is present by default;
            // tests that need it missing overwrite the file with an empty string.
            File.WriteAllText(Fss, "device FSS 1001\n");
            // A process-wide environment variable, one reason the assembly turns off parallel test
            // runs.
            Environment.SetEnvironmentVariable("FSS_INPUT", Fss);
            Console.SetOut(_renderer);
        }

        /// <summary>
        /// The timer is disposed first so it cannot answer a window while the forms and devices are
        /// being disposed; the console is restored last.
        /// </summary>
        public void Dispose()
        {
            _timer?.Dispose();
            _leftOpen.ForEach(d => d.Dispose());
            Console.SetOut(_stdout);
        }

        private string Fss
        {
            get { return Path.Combine(_dir, "fss.txt"); }
        }

        // テストのスレッドをUIスレッドにし、開いたモーダルの画面に順に答える
        private void OnUiThread()
        {
            // With this context, awaits in the presenters resume on the test thread, and Pump's
            // DoEvents runs those continuations.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // English is fixed here because the tests find buttons and compare messages by their
            // English text.
            LanguageManager.Instance.CurrentLanguage = DispLanguageEnum.ENGLISH;
            _timer = new System.Windows.Forms.Timer { Interval = 100 };
            _timer.Tick += (s, e) =>
            {
                // The last visible modal form in OpenForms is taken as the topmost dialog, which
                // is the one waiting for input.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == _answered || _answers.Count == 0)
                {
                    return;
                }
                _answered = top;
                // Only forms with a private msgbox_text field, which are message boxes, add to
                // _messages; other dialogs such as the language or activation form add nothing.
                object text = top.GetType().GetField("msgbox_text", Private)?.GetValue(top);
                if (text != null)
                {
                    _messages.Add((string)text);
                }
                Action<Form> answer = _answers.Dequeue();
                // BeginInvoke runs the answer after this tick returns, inside the dialog's own
                // modal loop, where setting DialogResult closes the dialog.
                top.BeginInvoke((Action)(() => answer(top)));
            };
            _timer.Start();
        }

        private void Answer(DialogResult result)
        {
            // Setting DialogResult on a modal form closes it and returns that value to whoever
            // called ShowDialog.
            _answers.Enqueue(f => f.DialogResult = result);
        }

        private void Answer<T>(Action<T> answer) where T : Form
        {
            // The cast throws if the next dialog is not of type T, so the queue order must match
            // the order in which the code opens its dialogs.
            _answers.Enqueue(f => answer((T)f));
        }

        /// <summary>
        /// Polls every 10 ms and runs DoEvents between polls, so timer ticks, queued answers and
        /// posted continuations all run; after 20 seconds the assertion fails with "timed out".
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        private static T Find<T>(Control parent, string text) where T : Control
        {
            // Searches only direct children, and Single throws when no child or more than one
            // child has that text.
            return parent.Controls.OfType<T>().Single(c => c.Text == text);
        }

        private void Host(Control page)
        {
            // The host form is sized to the page and shown, so the page gets a window handle and
            // becomes visible; it is disposed with the test.
            var form = new Form { ClientSize = page.Size };
            form.Controls.Add(page);
            form.Show();
            _leftOpen.Add(form);
        }

        private int Rendered(string call)
        {
            // The match is on a prefix, so Rendered("ShowStandard x=0.1 z=0.3") also counts longer
            // lines such as "ProjectionMapping.ShowStandard x=0.1 z=0.3 ball=True".
            return _renderer.ToString().Split('\n').Count(l => l.StartsWith("ProjectionMapping." + call));
        }

        private void Device(string line)
        {
            // Appends one line to the file named by FSS_INPUT; the tests then wait for its effect
            // in the rendered output or in a dialog.
            File.AppendAllText(Fss, line + "\n");
        }

        private AppSettings SaveSettings(string code)
        {
            // Overwrites the settings file with a new object that has only this code set; every
            // other setting keeps its default.
            var settings = new AppSettings { ActivationCode = code };
            _settings.Save(settings);
            return settings;
        }

        private AppSettings LoadSettings()
        {
            // Stays null when nothing loads, as for a missing file.
            AppSettings settings = null;
            _settings.Load(ref settings);
            return settings;
        }

        // right: その構えだけキャリブレーション済み(nullはどちらも未)、width: 0なら今の画面に投影する
        private void SaveCalibration(bool? right, int width = 0)
        {
            // The display rectangle is the primary screen's bounds; a width such as 1 makes the
            // saved display match no screen, so start-up reports the display as not found.
            var config = new Configuration();
            var bounds = Screen.PrimaryScreen.Bounds;
            config.Display.X = bounds.X;
            config.Display.Y = bounds.Y;
            config.Display.Width = width == 0 ? bounds.Width : width;
            config.Display.Height = bounds.Height;
            _calibration.Save(new CalibrationInfo
            {
                RightConfig = right == true ? config : null,
                LeftConfig = right == false ? config : null,
                ExtDeviceName = "FSS",
                ExtDeviceSN = "1001"
            });
        }

        /// <summary>
        /// CalibrationLE.exeの代わり: 起動のたびにコマンドを覚えてCalibrateを呼び、本物と同じくスレッドプールから終了を知らせる
        /// </summary>
        private class CalibrationLE : IProcessManagerFactory, IProcessManager
        {
            /// <summary>
            /// Every started command, in order, kept on the factory object because each Start runs
            /// on an instance created by CreateProcessManager.
            /// </summary>
            public readonly List<string> Runs = new List<string>();
            /// <summary>
            /// Runs synchronously inside Start, before any exit is signalled, so it can write the
            /// calibration file the presenter reads after the exit.
            /// </summary>
            public Action Calibrate = () => { };
            /// <summary>
            /// When false, OnExit waits until the test calls Exit, so the test can check state
            /// while the calibration runs.
            /// </summary>
            public bool ExitAtOnce = true;
            /// <summary>
            /// Set only on created instances; the factory's own copy is null, so Start must be
            /// called on an instance from CreateProcessManager.
            /// </summary>
            private CalibrationLE _factory;
            private string _command;
            /// <summary>
            /// Set on the factory by each Start, so calling Exit on the factory signals the process
            /// that started last.
            /// </summary>
            private CalibrationLE _last;

            public event EventHandler OnExit;

            public IProcessManager CreateProcessManager(string fileName, List<string> arguments, int timeoutMilliseconds)
            {
                return new CalibrationLE { _factory = this, _command = fileName + " " + string.Join(" ", arguments) };
            }

            public void Start()
            {
                _factory.Runs.Add(_command);
                _factory._last = this;
                _factory.Calibrate();
                if (_factory.ExitAtOnce)
                {
                    Exit();
                }
            }

            public void Exit()
            {
                // On a created instance _last is null, so the instance signals itself; on the
                // factory it signals the last started instance.
                var process = _last ?? this;
                // The event is raised from the thread pool, so the presenter must marshal to the
                // UI thread itself; Pump keeps the UI thread free to take it.
                Task.Run(() => process.OnExit?.Invoke(process, EventArgs.Empty));
            }

            public void Dispose()
            {
            }
        }

        // 認証の次の手順(キャリブレーションファイルの確認)から始め、計測へ進むかキャンセルまで動かす
        private string StartAfterLicenceCheck(CalibrationLE calibrationLE)
        {
            var page = new StartUpPage();
            Host(page);
            var device = new FssDevice(new MeasurementSetting());
            var util = new MainPagesUtility(device, _log, _settings, _calibration, calibrationLE);
            var presenter = new StartUpPresenter(page, _log, _settings, _calibration, util, new Authenticator(), device, new ChildViewFactory(), false);
            presenter.PanelChangeEvent += (s, e) => _result = e.ChangeTrigger.ToString();
            presenter.UserCancelRequested += (s, e) => _result = "Cancel";
            // The page info and the settings are normally filled by the earlier start-up steps, so
            // they are set by reflection before the calibration-file check is called.
            typeof(StartUpPresenter).GetField("_pageInfo", Private).SetValue(presenter, new PageInfo());
            typeof(StartUpPresenter).GetField("_appSettingData", Private).SetValue(presenter, LoadSettings());
            // The check is a private handler with an (object, EventArgs) signature, so it is
            // invoked with the presenter as sender.
            typeof(StartUpPresenter).GetMethod("StartCalibrationFileCheck", Private).Invoke(presenter, new object[] { presenter, EventArgs.Empty });
            // _result is never reset, so each test calls this only once.
            Pump(() => _result != null);
            return _result;
        }

        private MeasurePresenter CreateMeasurePresenter(MeasurePage page, out FssDevice device, out ProjectionMapping renderer)
        {
            var setting = new MeasurementSetting();
            device = new FssDevice(setting);
            // Only the device goes into _leftOpen; the presenter and the renderer are not disposed
            // by the test.
            _leftOpen.Add(device);
            renderer = new ProjectionMapping(_log, AppConfig.ProjectionManagerExePath(), true, false);
            return new MeasurePresenter(page, _log, device, _settings, _calibration, setting, renderer, true, false);
        }

        // 認証の後ろ: 計測ページを直接始める
        private MeasurePresenter ActiveMeasurePage(MeasurePage page, PageInfo pageInfo)
        {
            // A saved code and a right-stance calibration let activation get through to measuring.
            SaveSettings("CODE");
            SaveCalibration(true);
            Host(page);
            FssDevice device;
            ProjectionMapping renderer;
            MeasurePresenter presenter = CreateMeasurePresenter(page, out device, out renderer);
            Task activation = presenter.ActivateAsync(pageInfo);
            // The activation is pumped rather than waited on, because its continuations are posted
            // to this same thread and need DoEvents to run.
            Pump(() => activation.IsCompleted);
            return presenter;
        }

        private void StartMainProgram(MainForm form)
        {
            form.Show();
            // Returns only when the program closes its own window, so the queued answers must lead
            // to an exit.
            Pump(() => form.IsDisposed);
        }

        private MainForm MainProgram()
        {
            return Program.CreateMainForm(_log, _settings, _calibration, false, false);
        }

        [Fact]
        public void Start_ShowsTheTitleAndTheFourCheckItems()
        {
            OnUiThread();
            SaveSettings("OLD-CODE");
            MainForm main = MainProgram();
            string title = null;
            string[] labels = null;
            // The first dialog is a message box shown while start-up is still checking, so the
            // title and labels are read at that moment: the activation code shows "Checking..."
            // and the later checks are still empty.
            Answer<Form>(box =>
            {
                title = main.Text;
                labels = main.Controls.OfType<StartUpPage>().Single().Controls.OfType<Label>().Where(l => l.Visible).Select(l => l.Text).ToArray();
                box.DialogResult = DialogResult.Cancel;         // 保存されたコードも拒否される: Cancelで終了
            });
            StartMainProgram(main);

            Assert.Equal("FOCUS LE 1.0.0", title);
            Assert.Equal(new[] { "FOCUS LE", "Settings file", "OK", "Activation code", "Checking...", "Calibration file", "", "Display and measuring device", "" }, labels);
            Assert.StartsWith("The activation code could not be confirmed", _messages.Single());
        }

        [Fact]
        public void FirstRun_ListsTheLanguages_AndSavesTheChoice()
        {
            OnUiThread();
            string[] languages = null;
            // No settings file, so the language choice comes first, then the activation form,
            // whose Cancel ends the program.
            Answer<LanguageSelectionForm>(f =>
            {
                languages = f.Controls.OfType<ComboBox>().Single().Items.Cast<string>().ToArray();
                ((ILanguageSelectionView)f).Language = "日本語";
                f.AcceptButton.PerformClick();
            });
            Answer<ActivationForm>(f => f.CancelButton.PerformClick());
            StartMainProgram(MainProgram());

            Assert.Equal(LanguageId.GetLanguages(), languages);
            Assert.Equal(DispLanguageEnum.JAPANESE, LoadSettings().DispLanguage);
        }

        [Fact]
        public void Activation_ShowsTheRefusal_AndCancelClosesTheProgram()
        {
            OnUiThread();
            // No code is saved, so the activation form opens; the refusal message is answered OK,
            // and the second activation form is cancelled.
            SaveSettings(null);
            Answer<ActivationForm>(f =>
            {
                ((IActivationView)f).ActivationCode = "ABCD-1234";
                f.AcceptButton.PerformClick();
            });
            Answer(DialogResult.OK);
            Answer<ActivationForm>(f => f.CancelButton.PerformClick());
            StartMainProgram(MainProgram());

            Assert.Contains("always refuses", _messages.Single());
            Assert.Null(LoadSettings().ActivationCode);
            // A refused code is not saved, and the projection is destroyed once on the way out.
            Assert.Equal(1, Rendered("Destroy"));
        }

        [Fact]
        public void MissingCalibration_StartsCalibrationLEBesideTheProgram_ThenGoesOn()
        {
            OnUiThread();
            SaveSettings("CODE");
            // With no calibration file, start-up runs the calibration program once; the callback
            // writes a right-stance calibration, so the check then passes.
            var calibrationLE = new CalibrationLE { Calibrate = () => SaveCalibration(true) };

            Assert.Equal("StartUpCompleted", StartAfterLicenceCheck(calibrationLE));
            Assert.Equal(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CalibrationLE.exe") + " \"" + AppConfig.ProjectionManagerExePath()
                + "\" CODE English \"" + AppConfig.GetCalibrationFilePath() + "\" true", calibrationLE.Runs.Single());
        }

        [Fact]
        public void CalibrationOfTheOtherStanceOnly_SwitchesTheStance()
        {
            OnUiThread();
            SaveSettings("CODE");
            // Only the left stance gets calibrated, so start-up goes on with the stance switched
            // to left and saves it.
            var calibrationLE = new CalibrationLE { Calibrate = () => SaveCalibration(false) };

            Assert.Equal("StartUpCompleted", StartAfterLicenceCheck(calibrationLE));
            Assert.False(LoadSettings().RightStance);
        }

        [Fact]
        public void MissingOrIncompleteCalibration_RetryStartsCalibrationLEAgain_CancelQuits()
        {
            OnUiThread();
            SaveSettings("CODE");
            var calibrationLE = new CalibrationLE();
            // 1回目は書かずに終わり、2回目は未完了のファイルを書く
            calibrationLE.Calibrate = () => { if (calibrationLE.Runs.Count == 2) SaveCalibration(null); };
            // Retry answers the first "not complete" message and starts a second run; Cancel
            // answers the second message and ends start-up.
            Answer(DialogResult.Retry);
            Answer(DialogResult.Cancel);

            Assert.Equal("Cancel", StartAfterLicenceCheck(calibrationLE));
            Assert.Equal(2, calibrationLE.Runs.Count);
            Assert.StartsWith("The calibration for the Right-handed stance is not complete.", _messages[0]);
            Assert.StartsWith("The calibration for the Right-handed stance is not complete.", _messages[1]);
        }

        [Fact]
        public void DisplayAndDeviceNotFound_AskThenGoOn()
        {
            OnUiThread();
            SaveSettings("CODE");
            // Width 1 makes the saved display match no screen, and the empty device file makes the
            // device missing.
            SaveCalibration(true, 1);
            File.WriteAllText(Fss, "");
            var calibrationLE = new CalibrationLE { Calibrate = () => SaveCalibration(true) };
            Answer(DialogResult.OK);                // ディスプレイが無い: キャリブレーションする
            // The answer writes the device line back before saying Yes, so the search that follows
            // finds the device.
            Answer<Form>(box =>
            {
                File.WriteAllText(Fss, "device FSS 1001\n");
                box.DialogResult = DialogResult.Yes;    // 計測器をつないで、もう一度探す
            });

            Assert.Equal("StartUpCompleted", StartAfterLicenceCheck(calibrationLE));
            Assert.Single(calibrationLE.Runs);
            Assert.StartsWith("The calibrated display was not found.", _messages[0]);
            Assert.StartsWith("FSS 1001 was not found.", _messages[1]);
        }

        [Fact]
        public void DeviceNotFound_NoCalibrates_CancelQuits()
        {
            OnUiThread();
            SaveSettings("CODE");
            SaveCalibration(true);
            File.WriteAllText(Fss, "");
            var calibrationLE = new CalibrationLE();
            // The missing-device message is answered No, then the following dialog is answered
            // Cancel; start-up ends with "Cancel" after a single calibration run.
            Answer(DialogResult.No);
            Answer(DialogResult.Cancel);

            Assert.Equal("Cancel", StartAfterLicenceCheck(calibrationLE));
            Assert.Single(calibrationLE.Runs);
        }

        [Fact]
        public void MeasurePage_DrawsBallAndShotWithTheVisibleMeasurements_AndExitIsConfirmed()
        {
            OnUiThread();
            var page = new MeasurePage();
            var pageInfo = new PageInfo();
            pageInfo.SetNotification("News <html>https://example.com/news</html><telop>Sale</telop>");
            MeasurePresenter presenter = ActiveMeasurePage(page, pageInfo);
            Assert.Equal(1, Rendered("Initialize code=CODE name=FOCUS LE version=1.0.0"));
            // The notification text is split at its tags: the text before them is "News ", the
            // telop text is "Sale", and the text inside the html tags becomes Link1.
            Assert.Equal(new[] { "News ", "Sale", "https://example.com/news", "CODE" }, new[] { page.Notification1, page.Notification2, page.Link1, page.ActivationCode });

            Device("ball 0.1 0.3");
            Pump(() => Rendered("ShowStandard x=0.1 z=0.3 ball=True") == 1);
            Device("noball");
            // The first ShowReadingRange comes from activation, so the second one marks the
            // "noball" line.
            Pump(() => Rendered("ShowReadingRange") == 2);
            string shot = Path.Combine(_dir, "shot.json");
            File.WriteAllText(shot, "{\"BallSpeed\": 60, \"Carry\": 150, \"Total\": 170}");
            Device("shot " + shot);
            // The file holds 60, 150 and 170, yet the rendered line shows 134.2, 164.0 and 185.9,
            // so this checks the values after the presenter's unit handling.
            Pump(() => Rendered("ShowShot right=True BallSpeed=134.2 Carry=164.0 Total=185.9") == 1);

            bool exit = false;
            presenter.ExitButtonClicked += (s, e) => exit = true;
            Answer(DialogResult.Yes);
            // PerformClick runs the confirmation dialog's modal loop, where the timer answers Yes;
            // ExitButtonClicked has been raised by the time it returns.
            Find<Button>(page, "Exit").PerformClick();
            Assert.True(exit);
            Assert.Equal("Do you want to exit FOCUS LE?", _messages.Single());
        }

        [Fact]
        public void StanceChange_DeclinedKeepsTheStance_AcceptedSavesItAndReturnsToStartUp()
        {
            OnUiThread();
            var page = new MeasurePage();
            MeasurePresenter presenter = ActiveMeasurePage(page, new PageInfo());
            PanelChangeEventArgs.Trigger? trigger = null;
            presenter.PanelChangeEvent += (s, e) => trigger = e.ChangeTrigger;
            var left = Find<RadioButton>(page, "Left-handed");

            // Declining reverts the radio buttons to right-handed, so setting Left-handed again at
            // 436 raises a second change.
            Answer(DialogResult.No);
            left.Checked = true;
            Assert.True(page.RightStance);
            Assert.Null(trigger);

            Answer(DialogResult.Yes);
            left.Checked = true;
            Assert.False(LoadSettings().RightStance);
            Assert.Equal(PanelChangeEventArgs.Trigger.StanceChanged, trigger);
        }

        [Fact]
        public void DeviceLost_YesReconnects_NoOpensTheSettings()
        {
            OnUiThread();
            var page = new MeasurePage();
            MeasurePresenter presenter = ActiveMeasurePage(page, new PageInfo());
            PanelChangeEventArgs.Trigger? trigger = null;
            presenter.PanelChangeEvent += (s, e) => trigger = e.ChangeTrigger;

            Answer(DialogResult.Yes);
            Device("disconnect");
            // The first ShowReadingRange comes from activation; the second follows the reconnect
            // that the Yes answer asked for.
            Pump(() => Rendered("ShowReadingRange") == 2);
            Device("ball 0.2 0.4");
            Pump(() => Rendered("ShowStandard x=0.2 z=0.4") == 1);

            Answer(DialogResult.No);
            Device("disconnect");
            Pump(() => trigger != null);
            Assert.Equal(PanelChangeEventArgs.Trigger.PushSettingButton, trigger);
            // Index 1 is the second lost-connection message; index 0 came from the first
            // disconnect.
            Assert.StartsWith("The connection to FSS 1001 was lost.", _messages[1]);
        }

        [Fact]
        public void MeasureWithoutCalibration_ShowsTheErrorAndEndsTheProgram()
        {
            OnUiThread();
            SaveSettings("CODE");
            var page = new MeasurePage();
            Host(page);
            FssDevice device;
            ProjectionMapping renderer;
            MeasurePresenter presenter = CreateMeasurePresenter(page, out device, out renderer);
            bool ended = false;
            presenter.ForcedTermination += (s, e) => ended = true;
            // No calibration is saved, so activation shows the error; OK closes it and raises
            // ForcedTermination.
            Answer(DialogResult.OK);

            Task activation = presenter.ActivateAsync(new PageInfo());
            Pump(() => activation.IsCompleted);
            Assert.True(ended);
            Assert.Equal("Measuring could not be started.", _messages.Single());
        }

        [Fact]
        public void SettingPage_ChangesLanguage_RunsCalibrationWithTheWindowDisabled_AndSavesDataTiles()
        {
            OnUiThread();
            SaveSettings("CODE");
            var page = new SettingPage();
            var form = new MainForm(new List<UserControl> { page });
            _leftOpen.Add(form);
            var calibrationLE = new CalibrationLE { ExitAtOnce = false };
            var device = new FssDevice(new MeasurementSetting());
            var renderer = new ProjectionMapping(_log, AppConfig.ProjectionManagerExePath(), true, false);
            var util = new MainPagesUtility(device, _log, _settings, _calibration, calibrationLE);
            var presenter = new SettingPresenter(page, _log, _settings, new ConfigureVisibleMeasurementsForm(), new ChildViewFactory(), util);
            var main = new MainPresenter(form, _log, device, _settings, new List<IPagePresenter> { presenter }, renderer);
            // The customer link is set before Show, so the settings page finds an https link when
            // it is activated and enables its button.
            main._pageInfo.SetCustomerPageLink("https://example.com/customer");
            form.Show();
            Pump(() => page.Visible);

            Answer<LanguageSelectionForm>(f =>
            {
                ((ILanguageSelectionView)f).Language = "日本語";
                f.AcceptButton.PerformClick();
            });
            // After the change to Japanese, the buttons carry Japanese text, so the later lookups
            // use Japanese names.
            Find<Button>(page, "Language").PerformClick();
            Assert.Equal(DispLanguageEnum.JAPANESE, LoadSettings().DispLanguage);

            Find<Button>(page, "キャリブレーション").PerformClick();
            // ExitAtOnce is false, so the window is still disabled while the calibration program
            // is "running".
            Assert.False(form.Enabled);
            Assert.Contains(" CODE 日本語 ", calibrationLE.Runs.Single());
            // Exit on the factory signals the last started run from the thread pool; pumping lets
            // the presenter enable the window again.
            calibrationLE.Exit();
            Pump(() => form.Enabled);

            Answer<ConfigureVisibleMeasurementsForm>(f =>
            {
                var view = (Core.View.ChildViews.IConfigureVisibleMeasurementsView)f;
                view.DistanceUnitIndex = 1;
                view.VisibleMeasurements = new List<int> { 1, 2, 3 };
                f.AcceptButton.PerformClick();
            });
            Find<Button>(page, "データタイル").PerformClick();
            AppSettings saved = LoadSettings();
            Assert.Equal(1, saved.DistanceUnit);
            Assert.Equal(new[] { 1, 2, 3 }, saved.VisibleItems);
            Assert.True(Find<Button>(page, "カスタマーページ").Enabled);
        }

        [Fact]
        public void DataTiles_WithNoVisibleItemsSaved_OpenAndOkWithoutChoosingSavesTheUnits()
        {
            OnUiThread();
            // Written as raw JSON so that VisibleItems loads as null, which no AppSettings object
            // saved by SettingsSave would produce.
            File.WriteAllText(Path.Combine(_dir, "settings.json"), "{\"ActivationCode\": \"CODE\", \"VisibleItems\": null}");
            var page = new SettingPage();
            Host(page);
            // The utility is null and the task is not awaited; this test uses only the data-tiles
            // button.
            new SettingPresenter(page, _log, _settings, new ConfigureVisibleMeasurementsForm(), new ChildViewFactory(), null).ActivateAsync(new PageInfo());

            Answer<ConfigureVisibleMeasurementsForm>(f =>
            {
                ((Core.View.ChildViews.IConfigureVisibleMeasurementsView)f).DistanceUnitIndex = 1;
                f.AcceptButton.PerformClick();
            });
            Find<Button>(page, "Data tiles").PerformClick();
            AppSettings saved = LoadSettings();
            Assert.Equal(1, saved.DistanceUnit);
            // Pressing OK without choosing any measurements saves three zeros.
            Assert.Equal(new[] { 0, 0, 0 }, saved.VisibleItems);
        }

        [Fact]
        public void CustomerPageButton_IsDisabledWithoutAnHttpsPage_AndMeasureReturnsToMeasuring()
        {
            OnUiThread();
            var page = new SettingPage();
            Host(page);
            var presenter = new SettingPresenter(page, _log, _settings, new ConfigureVisibleMeasurementsForm(), new ChildViewFactory(), null);
            PanelChangeEventArgs.Trigger? trigger = null;
            presenter.PanelChangeEvent += (s, e) => trigger = e.ChangeTrigger;
            var pageInfo = new PageInfo();
            // An http link is not enough to enable the customer-page button; it stays disabled.
            pageInfo.SetCustomerPageLink("http://example.com/customer");

            presenter.ActivateAsync(pageInfo);
            Assert.False(Find<Button>(page, "Customer page").Enabled);
            Find<Button>(page, "Back to measuring").PerformClick();
            Assert.Equal(PanelChangeEventArgs.Trigger.PushMeasureButton, trigger);
        }

        [Fact]
        public void ClosingTheMainWindow_DeactivatesThePage_DisposesTheDevice_DestroysTheProjection()
        {
            OnUiThread();
            SaveSettings("CODE");
            SaveCalibration(true);
            var page = new MeasurePage();
            var form = new MainForm(new List<UserControl> { page });
            FssDevice device;
            ProjectionMapping renderer;
            MeasurePresenter presenter = CreateMeasurePresenter(page, out device, out renderer);
            // 認証の後ろ: 計測ページをページ0に置いて始める
            new MainPresenter(form, _log, device, _settings, new List<IPagePresenter> { presenter }, renderer);
            form.Show();
            // MainPresenter activates page 0 on Show, and the first ShowReadingRange marks the end
            // of that activation.
            Pump(() => Rendered("ShowReadingRange") == 1);

            form.Close();
            Pump(() => form.IsDisposed);
            // One Destroy comes from the page's shutdown and one from the main presenter's.
            Assert.Equal(2, Rendered("Destroy"));       // ページの終了とMainの終了
            Device("ball 0.1 0.3");
            // The sleep and the DoEvents give any late device event time to arrive, so a missing
            // ShowStandard shows that the device is no longer read.
            Thread.Sleep(500);
            Application.DoEvents();
            Assert.Equal(0, Rendered("ShowStandard"));
        }
    }
}
