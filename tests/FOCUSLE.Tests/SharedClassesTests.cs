/*
 * Checks the shared helpers on their own, without any UI. Settings and calibration files are saved
 * and loaded through their repositories, texts are looked up through the language manager, a real
 * child process reports its exit, and the transfer logger sends its lines over UDP on the loopback
 * address.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FOCUSLE.Model;
using FOCUSLE.Util;
using Projection.WrapperDirect.Setting;
using Xunit;

namespace FOCUSLE.Tests
{
    public class SharedClassesTests
    {
        private static string TempFile()
        {
            // Only a unique path is built; the file does not exist until a save writes it.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        }

        [Fact]
        public void SettingsAreSavedAndLoaded_AndAMissingFileLoadsAsFalse()
        {
            string path = TempFile();
            var repo = new ModelRepository<AppSettings>(path, new NullLogger());
            AppSettings loaded = null;
            Assert.False(repo.Load(ref loaded));
            Assert.Null(loaded);

            var settings = new AppSettings { ActivationCode = "CODE", DispLanguage = DispLanguageEnum.JAPANESE, RightStance = false, SpeedUnit = 2 };
            settings.VisibleItems[1] = 5;
            Assert.True(repo.Save(settings));
            Assert.True(repo.Load(ref loaded));
            Assert.Equal("CODE", loaded.ActivationCode);
            Assert.Equal(DispLanguageEnum.JAPANESE, loaded.DispLanguage);
            Assert.False(loaded.RightStance);
            Assert.Equal(2, loaded.SpeedUnit);
            // Only index 1 was set; the other two entries keep the defaults of AppSettings, 0 and
            // 6.
            Assert.Equal(new[] { 0, 5, 6 }, loaded.VisibleItems);

            File.WriteAllText(path, "{ broken");
            Assert.False(repo.Load(ref loaded));
        }

        [Fact]
        public void CalibrationIsKeptPerStance()
        {
            string path = TempFile();
            var info = new CalibrationInfo { RightConfig = new Configuration(), ExtDeviceName = "FSS", ExtDeviceSN = "1001", IsFloorProjection = false };
            info.RightConfig.Display.Width = 1024;
            info.RightConfig.CalibrationDeviceAndPhysical.LeftBottom.Ideal.Y = -1.5f;
            // A separate repository does the load, so the values come back from the file and not
            // from memory.
            Assert.True(new CalibrationInfoRepository(path, new NullLogger()).Save(info));

            CalibrationInfo loaded = null;
            Assert.True(new CalibrationInfoRepository(path, new NullLogger()).Load(ref loaded));
            Assert.True(loaded.IsCalibrated(true));
            // Only RightConfig is set, so the left stance reports as not calibrated and its config
            // is null.
            Assert.False(loaded.IsCalibrated(false));
            Assert.Null(loaded.GetConfig(false));
            Assert.Equal(1024, loaded.GetConfig(true).Display.Width);
            Assert.Equal(-1.5f, loaded.GetConfig(true).CalibrationDeviceAndPhysical.LeftBottom.Ideal.Y);
            Assert.False(loaded.IsFloorProjection);
            Assert.Equal("FSS 1001", loaded.ExtDeviceName + " " + loaded.ExtDeviceSN);
        }

        [Fact]
        public void TextsAreLookedUpInEachLanguage_AndLanguageNamesRoundTrip()
        {
            var manager = LanguageManager.Instance;
            foreach (string name in LanguageId.GetLanguages())
            {
                manager.CurrentLanguage = LanguageManager.GetEnumFromDispStr(name);
                // Each display name maps to its enum, and that enum's index leads back to the same
                // name.
                Assert.Equal(name, manager.GetLanguageDispStrings()[(int)manager.CurrentLanguage]);
            }
            manager.CurrentLanguage = DispLanguageEnum.JAPANESE;
            Assert.Equal("右打ち", manager.GetString("RIGHT_HANDED"));
            manager.LoadLanguage("en-US");
            Assert.Equal(DispLanguageEnum.ENGLISH, manager.CurrentLanguage);
            Assert.Equal(new[] { "yd", "m" }, manager.GetStrings(MeasurementUnits.GetDistanceUnitStrings()));
            // An unknown key comes back unchanged, as the key itself.
            Assert.Equal("NO_SUCH_KEY", manager.GetString("NO_SUCH_KEY"));
        }

        [Fact]
        public void ProcessManagerReportsTheExitOfTheProgramItStarted()
        {
            var exited = new ManualResetEventSlim();
            // "sh -c exit" ends at once; the test then waits up to 10 seconds for OnExit.
            var manager = new ProcessManagerFactory().CreateProcessManager("sh", new System.Collections.Generic.List<string> { "-c", "exit" }, 1000);
            manager.OnExit += (s, e) => exited.Set();
            manager.Start();
            Assert.True(exited.Wait(10000));
            manager.Dispose();

            // A program that cannot be found makes Start throw ProcessManagerException.
            Assert.Throws<ProcessManagerException>(() => new ProcessManagerFactory().CreateProcessManager("no-such-program", new System.Collections.Generic.List<string>(), 1000).Start());
        }

        [Fact]
        public void TransferLoggerSendsLinesAtOrAboveItsLevel()
        {
            // Port 0 lets the system pick a free port, which is then passed to the logger; the
            // 5-second receive timeout makes Receive throw instead of waiting forever.
            using (var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                receiver.Client.ReceiveTimeout = 5000;
                var logger = new TransferLogger();
                logger.Initialize("127.0.0.1", ((IPEndPoint)receiver.Client.LocalEndPoint).Port, Wrapper.Transfer.LoggingLevel.Info);
                logger.Debug("hidden");
                logger.Info("shown");
                var from = new IPEndPoint(IPAddress.Any, 0);
                // The Debug line is below the Info level and is not sent, so the first datagram
                // received must be the Info line.
                string line = Encoding.UTF8.GetString(receiver.Receive(ref from));
                Assert.EndsWith("[Info] shown", line);
            }
        }
    }
}
