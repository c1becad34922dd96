// Stand-in for the measuring device (the maker's FSS device and its SDK). It reads what the device would see from a
// text file named by the environment variable FSS_INPUT, one command a line:
//   device <name> <serial>   a device that GetDevices lists and Connect accepts
//   ball <x> <z>             (after Connect) a ball is seen at x, z
//   noball                   (after Connect) the ball is gone
//   shot <file.json>         (after Connect) a shot is measured, as TestShot(file.json)
//   disconnect               (after Connect) the device is lost
// Lines appended while connected are raised as events on the thread that created the device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using CertificationWrapper.Parameter;
using FOCUSLE.Model;
using Newtonsoft.Json;
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Integration
{
    public class FssDevice : IExtDevice
    {
        private readonly MeasurementSetting _measurementSetting;
        private readonly SynchronizationContext _context;
        private Timer _timer;
        private long _position;

        public event EventHandler<ShotInfo> OnShot;
        public event EventHandler<BallLocation> OnBallStatus;
        public event EventHandler OnDisconnect;

        public FssDevice(MeasurementSetting measurementSetting)
        {
            _measurementSetting = measurementSetting;
            _context = SynchronizationContext.Current;
        }

        private static string InputPath
        {
            get { return Environment.GetEnvironmentVariable("FSS_INPUT") ?? ""; }
        }

        public void Initialize(Information information)
        {
        }

        public List<string> GetDevices()
        {
            if (!File.Exists(InputPath))
            {
                return new List<string>();
            }
            return File.ReadAllLines(InputPath).Select(l => l.Trim().Split(new[] { ' ' }, 2))
                .Where(w => w[0] == "device" && w.Length == 2).Select(w => w[1]).ToList();
        }

        public void Connect(string device)
        {
            if (!GetDevices().Contains(device))
            {
                throw new IOException("Device not found: " + device);
            }
            Disconnect();
            _position = new FileInfo(InputPath).Length;
            _timer = new Timer(s => ReadInput(), null, 200, 200);
        }

        public void Disconnect()
        {
            _timer?.Dispose();
            _timer = null;
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void TestShot(string file)
        {
            var values = JsonConvert.DeserializeObject<Dictionary<EnumCategory, float>>(File.ReadAllText(file));
            var shot = new ShotInfo();
            foreach (var v in values)
            {
                shot.Values[v.Key] = _measurementSetting.Convert(v.Key, v.Value);
            }
            Raise(() => OnShot?.Invoke(this, shot));
        }

        private void ReadInput()
        {
            string text;
            using (var stream = new FileStream(InputPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = _position;
                text = new StreamReader(stream).ReadToEnd();
            }
            int end = text.LastIndexOf('\n') + 1;
            _position += System.Text.Encoding.UTF8.GetByteCount(text.Substring(0, end));
            foreach (var line in text.Substring(0, end).Split('\n').Select(l => l.Trim().Split(new[] { ' ' }, 2)))
            {
                switch (line[0])
                {
                    case "ball":
                        var xz = line[1].Split(' ').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                        var ball = new BallLocation { IsExist = true, x = xz[0], z = xz[1] };
                        Raise(() => OnBallStatus?.Invoke(this, ball));
                        break;
                    case "noball":
                        Raise(() => OnBallStatus?.Invoke(this, new BallLocation()));
                        break;
                    case "shot":
                        TestShot(line[1]);
                        break;
                    case "disconnect":
                        Disconnect();
                        Raise(() => OnDisconnect?.Invoke(this, EventArgs.Empty));
                        return;
                }
            }
        }

        private void Raise(Action action)
        {
            if (_context == null)
            {
                action();
            }
            else
            {
                _context.Post(s => action(), null);
            }
        }
    }
}
