/*
 * xUnit tests that run the calibration program's Main on the test thread, which serves as its UI
 * thread, and drive its wizard window by control names and English button texts. Run starts a
 * WinForms timer that waits for the first window and runs the async script there. It also collects
 * the commands that ProjectionMapping writes to standard output. Device input reaches FssDevice
 * through the FSS_INPUT file, and results are checked in the saved calibration file. Awaits inside
 * a script resume on the UI thread, so the window keeps handling messages and device events while
 * the script waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using FOCUSLE.Model;
using FOCUSLE.Util;
using Xunit;

namespace FOCUSLE.Tests
{
    /// <summary>
    /// CalibrationLE.exe's Main run on its own UI thread, driven through its window as a user would
    /// </summary>
    public class CalibrationLETests
    {
        /// <summary>
        /// Each test gets a new directory, because xUnit creates one instance of the class per
        /// test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string _calibrationFile;
        private readonly string _deviceInput;
        private Form _form;

        public CalibrationLETests()
        {
            Directory.CreateDirectory(_dir);
            _calibrationFile = Path.Combine(_dir, "calibration.json");
            _deviceInput = Path.Combine(_dir, "fss.txt");
            File.WriteAllText(_deviceInput, "device FSS-Pro 1001\ndevice FSS-Lite 2002\n");
            // FSS_INPUT is process-wide, so every FssDevice reads this test's file. English is
            // chosen so the asserted texts match.
            Environment.SetEnvironmentVariable("FSS_INPUT", _deviceInput);
            LanguageManager.Instance.CurrentLanguage = DispLanguageEnum.ENGLISH;
        }

        // Main(args) を実行し、窓が出たらscriptで操作する。標準出力(描画のスタンドイン)を返す
        private string Run(bool rightStance, Func<Task> script)
        {
            Exception failure = null;
            var output = new StringWriter();
            // テストのスレッドをUIスレッドにする
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // 窓が出たら操作を始める
            var start = new System.Windows.Forms.Timer { Interval = 50 };
            // An async void handler that runs the script on the UI thread while Main's message
            // loop pumps. If the script fails, every open form is closed so that Main can return.
            // The forms are copied to a list first, because closing them changes OpenForms. The
            // exception is rethrown after Main returns.
            start.Tick += async (s, e) =>
            {
                if (Application.OpenForms.Count == 0) return;
                start.Stop();
                _form = Application.OpenForms[0];
                try { await script(); }
                catch (Exception ex)
                {
                    failure = ex;
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
                }
            };
            start.Start();
            var args = new[] { "/opt/ProjectionManager.exe", "CODE", "English", _calibrationFile, rightStance ? "true" : "false" };
            var stdout = Console.Out;
            // ProjectionManager.Send writes each command to Console, so this captures every
            // projection call. The finally block restores the real output even if Main throws.
            Console.SetOut(output);
            // Runs Main synchronously on this thread and returns only when Main does.
            try { typeof(CalibrationLE.View.CalibrationForm).Assembly.EntryPoint.Invoke(null, new object[] { args }); }
            finally { Console.SetOut(stdout); }
            if (failure != null) throw failure;
            return output.ToString();
        }

        private Control Page
        {
            // The form's first child holds the wizard pages. Single fails unless exactly one page
            // is visible.
            get { return _form.Controls[0].Controls.Cast<Control>().Single(c => c.Visible); }
        }

        private T Get<T>(string name) where T : Control
        {
            return (T)Page.Controls.Find(name, true).Single();
        }

        private Button Wizard(string text)
        {
            return _form.Controls.OfType<Button>().Single(b => b.Text == text);
        }

        /// <summary>
        /// Presses and releases the button through its protected mouse handlers, which PerformClick
        /// would skip, so buttons that repeat while held can be tested. A 0 ms hold gives a single
        /// press.
        /// </summary>
        private static async Task Hold(Control button, int milliseconds)
        {
            var mouse = new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0);
            Invoke(button, "OnMouseDown", mouse);
            await Task.Delay(milliseconds);
            Invoke(button, "OnMouseUp", mouse);
        }

        private static void Invoke(Control control, string method, EventArgs e)
        {
            // The handlers are protected, so they are reached by reflection. The call still
            // dispatches virtually to any override.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        // 計測器のスタンドインに行を渡し、画面に反映されるまで待つ
        private async Task Device(string line, string ballStatus)
        {
            // FssDevice reads only lines appended after Connect, checking every 200 ms. The loop
            // therefore allows up to 100 × 50 ms = 5 s for the label to change before the assert
            // reports the last text.
            File.AppendAllText(_deviceInput, line + "\n");
            for (int i = 0; i < 100 && Get<Label>("lblBallDetect").Text != ballStatus; i++)
            {
                await Task.Delay(50);
            }
            Assert.Equal(ballStatus, Get<Label>("lblBallDetect").Text);
        }

        // Next ボタンをクリックし、出たメッセージボックスの文を返す(出なければnull)
        private async Task<string> ClickExpectingMessage(Button button)
        {
            // BeginInvoke queues the click rather than running it, so a modal box that the click
            // opens does not block this method. The delay then lets the box appear.
            _form.BeginInvoke((Action)button.PerformClick);
            await Task.Delay(500);
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != _form);
            string text = MessageText(box);
            box?.Close();
            await Task.Delay(100);
            return text;
        }

        // Mono の MessageBox の本文
        private static string MessageText(Form box)
        {
            return (string)box?.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        // 角ごとにボールを置き直して次へ。四隅は (-30,100) (30,100) (30,0) (-30,0) を offset だけずらす
        private async Task MeasureCorners(int first, int offset)
        {
            // Holds flat x, z pairs: corner i uses corners[2i] + offset and corners[2i+1]. For
            // example, first 1 and offset 5 give (35, 100), (35, 0) and (-25, 0).
            var corners = new[] { -30, 100, 30, 100, 30, 0, -30, 0 };
            for (int i = first; i < 4; i++)
            {
                // Removing the ball first makes the label change for every corner, so the wait for
                // "Ball detected" sees the new reading rather than the previous corner's.
                await Device("noball", "No ball detected");
                await Device($"ball {corners[i * 2] + offset} {corners[i * 2 + 1]}", "Ball detected");
                if (i < 3) Wizard("Next").PerformClick();
            }
        }

        private CalibrationInfo Saved()
        {
            CalibrationInfo info = null;
            Assert.True(new CalibrationInfoRepository(_calibrationFile, new NullLogger()).Load(ref info));
            return info;
        }

        [Fact]
        public void DisplaySelection_ChangesTheProjectionDisplayAndUpsideDown_AndCancelLeavesTheFile()
        {
            File.WriteAllText(_calibrationFile, "{}");
            string output = Run(true, async () =>
            {
                Assert.False(Wizard("Back").Enabled);
                Assert.True(Get<RadioButton>("rbRightStance").Checked);
                Invoke(Get<Button>("btnChangeDisplay"), "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                Get<CheckBox>("cbUpsideDown").Checked = true;
                Wizard("Cancel").PerformClick();
            });
            var screen = Screen.AllScreens[0].Bounds;
            string display = $"SetDisplay display={screen.X},{screen.Y},{screen.Width}x{screen.Height}";
            // The expected output has exactly two SetDisplay lines for the first screen's bounds
            // that are not upside down, and at least one line that is.
            Assert.Equal(2, output.Split('\n').Count(l => l.Contains(display + " upsideDown=False")));
            Assert.Contains(display + " upsideDown=True", output);
            Assert.Contains("ProjectionMapping.Destroy", output);
            Assert.Equal("{}", File.ReadAllText(_calibrationFile));
        }

        [Fact]
        public void ProjectorCalibration_HeldButtonsRepeat_AndPaperSizeFollowsTheChoice()
        {
            string output = Run(true, async () =>
            {
                Wizard("Next").PerformClick();
                await Hold(Get<Button>("btnEnlarge"), 450);
                int enlarged = int.Parse(Get<Label>("lblRatio").Text);
                // Checked as a range, because the number of repeats in 450 ms depends on timer
                // timing.
                Assert.InRange(enlarged, 103, 110);
                await Hold(Get<Button>("btnAnticlock"), 0);
                Assert.Equal("359", Get<Label>("lblRotation").Text);
                Get<RadioButton>("rbLetter").Checked = true;
                Assert.Equal("Letter", Get<Label>("lblPaperSize").Text);
                Wizard("Cancel").PerformClick();
            });
            // The first enlarge step is sent while the paper is still A4; the last ShowSquare
            // carries the new rotation and paper.
            Assert.Contains("ShowSquare fieldOfView=101 rotation=0 paper=A4", output);
            Assert.EndsWith("rotation=359 paper=Letter", output.Split('\n').Last(l => l.Contains("ShowSquare")).Trim());
        }

        [Fact]
        public void DeviceSelection_ListsAndRescansDevices_AndAsksForOne()
        {
            Run(true, async () =>
            {
                Wizard("Next").PerformClick();
                Wizard("Next").PerformClick();
                var list = Get<ListBox>("lbDevices");
                Assert.Equal(new[] { "FSS-Pro 1001", "FSS-Lite 2002" }, list.Items.Cast<string>());
                Assert.Equal("Select a measuring device.", await ClickExpectingMessage(Wizard("Next")));
                // This device is added after the first scan, so it appears only once btnRescan
                // reads the file again.
                File.AppendAllText(_deviceInput, "device FSS-Pro 3003\n");
                Get<Button>("btnRescan").PerformClick();
                list.SelectedItem = "FSS-Pro 3003";
                Wizard("Next").PerformClick();
                Assert.Equal("ExtDeviceCalibrationPage", Page.Name);
                Wizard("Cancel").PerformClick();
            });
        }

        [Fact]
        public void DeviceCalibration_ConnectsShowsTheBallAndTakesTheFourCorners_ThenFinishSavesTheStance()
        {
            string output = Run(false, async () =>
            {
                Wizard("Next").PerformClick();
                Wizard("Next").PerformClick();
                Get<ListBox>("lbDevices").SelectedItem = "FSS-Lite 2002";
                Wizard("Next").PerformClick();
                Assert.False(Wizard("Finish").Enabled);
                Wizard("Next").PerformClick();
                Assert.Equal("Connected to FSS-Lite 2002.", Get<Label>("lblBallDetect").Text);
                Wizard("Next").PerformClick();
                Wizard("Next").PerformClick();
                Assert.True(Wizard("Finish").Enabled);
                // Finish while no ball is seen shows this message. The ball placed next becomes
                // the left-top corner, whose x of 1.5 is checked below.
                Assert.Equal("No ball detected", await ClickExpectingMessage(Wizard("Finish")));
                await Device("ball 1.5 2.5", "Ball detected");
                await Hold(Page.Controls.Find("btnRight", true).Single(), 0);
                Wizard("Next").PerformClick();
                Assert.Contains("top right", Get<Label>("lblExplainDeviceCalib").Text);
                await MeasureCorners(1, 5);
                Wizard("Finish").PerformClick();
            });
            Assert.Contains("ShowCalibrationPoint x=-0.99 y=1.00", output);
            var info = Saved();
            Assert.False(info.IsCalibrated(true));
            var corners = info.GetConfig(false).CalibrationDeviceAndPhysical;
            Assert.Equal(1.5f, corners.LeftTop.Ideal.X);
            Assert.Equal(-0.99f, corners.LeftTop.Projector.X, 3);
            Assert.Equal(35, corners.RightTop.Ideal.X);
            Assert.Equal(-25, corners.LeftBottom.Ideal.X);
            Assert.Equal(0, corners.LeftBottom.Ideal.Y);
            Assert.Equal("FSS-Lite", info.ExtDeviceName);
            Assert.Equal("2002", info.ExtDeviceSN);
            // True because cbDisplayNotToFloor was left unchecked; the next test checks it and
            // expects false.
            Assert.True(info.IsFloorProjection);
        }

        [Fact]
        public void Finish_AfterTheSecondStanceSavesBoth_OnTheScreenChosen_KeepingWhatTheProjectorPageSet()
        {
            Run(true, async () =>
            {
                Get<CheckBox>("cbDisplayNotToFloor").Checked = true;
                Wizard("Next").PerformClick();
                // One shrink press takes the right stance's FieldOfView from 100 to 99.
                await Hold(Get<Button>("btnShrink"), 0);
                Wizard("Next").PerformClick();
                Get<ListBox>("lbDevices").SelectedItem = "FSS-Pro 1001";
                for (int i = 0; i < 4; i++) Wizard("Next").PerformClick();
                await MeasureCorners(0, 1);
                Wizard("Next").PerformClick();
                Assert.Equal("DisplaySelectionPage", Page.Name);
                Assert.True(Get<RadioButton>("rbLeftStance").Checked);
                Assert.False(Get<Panel>("panel1").Enabled);
                Assert.False(Wizard("Finish").Enabled);
                // Five Nexts reach the left stance's first corner without selecting a device
                // again. The projector page is passed untouched, so its FieldOfView stays 100.
                for (int i = 0; i < 5; i++) Wizard("Next").PerformClick();
                await MeasureCorners(0, 2);
                Wizard("Finish").PerformClick();
            });
            var info = Saved();
            Assert.False(info.IsFloorProjection);
            // 31 and 32 are 30 plus the offsets 1 and 2, so each stance kept its own corners.
            Assert.Equal(31, info.GetConfig(true).CalibrationDeviceAndPhysical.RightTop.Ideal.X);
            Assert.Equal(99, info.GetConfig(true).FieldOfView);
            Assert.Equal(32, info.GetConfig(false).CalibrationDeviceAndPhysical.RightTop.Ideal.X);
            Assert.Equal(100, info.GetConfig(false).FieldOfView);
            var display = info.GetConfig(false).Display;
            Assert.Contains(Screen.AllScreens, s => s.Bounds == new System.Drawing.Rectangle(display.X, display.Y, display.Width, display.Height));
        }

        [Fact]
        public void ASecondInstanceOnlySaysOneIsRunning()
        {
            using (var held = new ManualResetEventSlim())
            using (var release = new ManualResetEventSlim())
            {
                new Thread(() =>
                {
                    // Held on another thread because a Mutex belongs to one thread and its owner
                    // can acquire it again. If the test thread held it, a wait on it from Main on
                    // that same thread would succeed at once.
                    var mutex = new Mutex(false, "Global\\VALVIRIACalibrationLE");
                    mutex.WaitOne();
                    held.Set();
                    release.Wait();
                    // ReleaseMutex has to be called from the owning thread, which is why the
                    // release event is used.
                    mutex.ReleaseMutex();
                }).Start();
                held.Wait();
                Run(true, async () =>
                {
                    // The main window never opened, so the only form is the message box, and _form
                    // is the box itself.
                    Assert.Equal("Another instance is already running.", MessageText(_form));
                    _form.Close();
                });
                release.Set();
            }
            Assert.False(File.Exists(_calibrationFile));
        }
    }
}
