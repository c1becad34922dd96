/*
 * Runs one step of measuring-device calibration, with behaviour chosen by the state given to the
 * constructor. The early steps show explanation images and connect to the device picked earlier.
 * The measuring step walks the four corners in the order left top, right top, right bottom, left
 * bottom. At each corner the device reports the ball through OnBallStatus while the user moves the
 * projected marker with held arrow buttons, and Next stores both positions in the stance's Config.
 * The ball event is subscribed in Activate and removed in Deactivate.
 */
using System;
using CalibrationLE.Views.Pages;
using FOCUSLE.Integration;
using FOCUSLE.Util;
using Projection.WrapperDirect.Setting;

namespace CalibrationLE.Presenters.Pages
{
    /// <summary>
    /// 計測器のキャリブレーション。MEASURINGのページでは四隅(左上、右上、右下、左下)に置いたボールの位置を
    /// 計測器から受け取り、十字ボタンで角の目印を合わせる
    /// </summary>
    public class ExtDeviceCalibrationPresenter : IPagePresenter
    {
        public enum OPERATION_STATE
        {
            ANGLECALIB_BEFORE_MEASURE,      // 説明
            ANGLECALIB_CABLE_CHECK,         // 計測器に接続
            ANGLECALIB_BEFORE_MEASURE2,     // ボールを置く説明
            ANGLECALIB_MEASURING            // 四隅の計測
        }

        /// <summary>
        /// Marker step in projector coordinates per repeat. Holding a button for one second gives
        /// the first step plus about ten timer ticks, roughly 0.11.
        /// </summary>
        private const float MoveStep = 0.01f;
        /// <summary>
        /// Starting marker position (X, Y) for each corner, in Corner's order. Positive Y is the
        /// top, so corner 1, right top, starts at (1, 1).
        /// </summary>
        private static readonly float[,] CornerStart = { { -1, 1 }, { 1, 1 }, { 1, -1 }, { -1, -1 } };

        private readonly IExtDeviceCalibrationView _view;
        private readonly OPERATION_STATE _state;
        private readonly IExtDevice _extDevice;
        private readonly IProjectionMapping _projectionMapping;
        private readonly ILogger _logger;
        private readonly HoldRepeater _repeater = new HoldRepeater();
        private readonly System.Windows.Forms.Timer _imageTimer = new System.Windows.Forms.Timer { Interval = 1000 };
        private CalibrationPageData _data;
        private int _corner;
        private int _imageIndex;
        private bool _ballExists;
        private bool _connected;

        public ExtDeviceCalibrationPresenter(IExtDeviceCalibrationView view, OPERATION_STATE state, IExtDevice extDevice, IProjectionMapping projectionMapping, ILogger logger)
        {
            _view = view;
            _state = state;
            _extDevice = extDevice;
            _projectionMapping = projectionMapping;
            _logger = logger;

            _view.MoveLeftButtonMouseDown += (s, e) => _repeater.Start(() => Move(-MoveStep, 0));
            _view.MoveRightButtonMouseDown += (s, e) => _repeater.Start(() => Move(MoveStep, 0));
            _view.MoveUpButtonMouseDown += (s, e) => _repeater.Start(() => Move(0, MoveStep));
            _view.MoveDownButtonMouseDown += (s, e) => _repeater.Start(() => Move(0, -MoveStep));
            _view.MoveLeftButtonMouseUp += (s, e) => _repeater.Stop();
            _view.MoveRightButtonMouseUp += (s, e) => _repeater.Stop();
            _view.MoveUpButtonMouseUp += (s, e) => _repeater.Stop();
            _view.MoveDownButtonMouseUp += (s, e) => _repeater.Stop();
            // Shows the next explanation image once a second and wraps to 0 after the last.
            _imageTimer.Tick += (s, e) =>
            {
                _imageIndex = (_imageIndex + 1) % _view.GetImageListCount();
                _view.SetExplainImageIndex(_imageIndex);
            };
        }

        public void Activate(CalibrationPageData data)
        {
            _data = data;
            // Every Activate adds this handler, so without the matching removal in Deactivate a
            // page entered again would handle each ball event twice.
            _extDevice.OnBallStatus += OnBallStatus;
            _view.BallDetectStatus("");
            // Each activation restarts at the left top corner, so going back and returning repeats
            // all four corners.
            StartCorner(0);
            switch (_state)
            {
                case OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE:
                    _imageIndex = 0;
                    _imageTimer.Start();
                    break;
                case OPERATION_STATE.ANGLECALIB_CABLE_CHECK:
                    Connect();
                    break;
                case OPERATION_STATE.ANGLECALIB_BEFORE_MEASURE2:
                    _view.SetExplainPutBallImage(0);
                    break;
            }
        }

        public bool Next()
        {
            // If the connection made in Activate failed, Next tries again and advances only if
            // this attempt succeeds.
            if (_state == OPERATION_STATE.ANGLECALIB_CABLE_CHECK && !_connected)
            {
                Connect();
                return _connected;
            }
            if (_state != OPERATION_STATE.ANGLECALIB_MEASURING)
            {
                return true;
            }
            // The ball flag is reset for each corner, so every corner needs a fresh detection
            // before it can be recorded.
            if (!_ballExists)
            {
                _view.ShowError(LanguageManager.Instance.GetString("CALIB_BALL_NOT_DETECTED"));
                return false;
            }
            // 計測器のボール位置と目印の位置をこの角に記録する
            CalibrationPoint point = Corner(_corner);
            point.Ideal = new Point { X = _view.ExtDeviceX, Y = _view.ExtDeviceY };
            point.Projector = new Point { X = _view.ProjectorX, Y = _view.ProjectorY };
            _logger.Info($"Corner {_corner} device=({point.Ideal.X},{point.Ideal.Y}) projector=({point.Projector.X},{point.Projector.Y})");
            // Returning true only after the fourth corner lets the wizard's Finish save. On
            // earlier corners Next moves to the next corner and returns false so the page stays.
            if (_corner == 3)
            {
                return true;
            }
            StartCorner(_corner + 1);
            return false;
        }

        public void Deactivate()
        {
            _extDevice.OnBallStatus -= OnBallStatus;
            _imageTimer.Stop();
            // Stopping the repeater keeps a held button from moving the marker after the page is
            // left.
            _repeater.Stop();
        }

        /// <summary>
        /// The array follows CornerStart's order, so corners 0 to 3 are left top, right top, right
        /// bottom, left bottom.
        /// </summary>
        private CalibrationPoint Corner(int corner)
        {
            var c = _data.Config.CalibrationDeviceAndPhysical;
            return new[] { c.LeftTop, c.RightTop, c.RightBottom, c.LeftBottom }[corner];
        }

        private void StartCorner(int corner)
        {
            _corner = corner;
            _ballExists = false;
            _view.ShowExplain(corner, _data.RightStance);
            _view.ProjectorX = CornerStart[corner, 0];
            _view.ProjectorY = CornerStart[corner, 1];
            // The marker is projected only in the measuring step; other steps just set the view
            // values.
            if (_state == OPERATION_STATE.ANGLECALIB_MEASURING)
            {
                _projectionMapping.ShowCalibrationPoint(_view.ProjectorX, _view.ProjectorY);
            }
        }

        private void Connect()
        {
            // Uses the same "name serial" form that the selection page stores and the device list
            // uses.
            string device = $"{_data.Info.ExtDeviceName} {_data.Info.ExtDeviceSN}";
            try
            {
                _extDevice.Connect(device);
                _connected = true;
                _view.BallDetectStatus(string.Format(LanguageManager.Instance.GetString("CALIB_DEVICE_CONNECTED"), device));
            }
            catch (Exception ex)
            {
                // A failed connect is logged and shown, and _connected stays false so that Next
                // tries again.
                _logger.Error("Connect failed " + ex.Message);
                _connected = false;
                _view.ShowError(string.Format(LanguageManager.Instance.GetString("CALIB_DEVICE_CONNECT_FAILED"), device));
            }
        }

        private void Move(float x, float y)
        {
            if (_state != OPERATION_STATE.ANGLECALIB_MEASURING)
            {
                return;
            }
            _view.ProjectorX += x;
            _view.ProjectorY += y;
            _projectionMapping.ShowCalibrationPoint(_view.ProjectorX, _view.ProjectorY);
        }

        private void OnBallStatus(object sender, BallLocation ball)
        {
            // The ball's z value becomes the device Y. While the ball is missing, the last
            // position stays in the view.
            _ballExists = ball.IsExist;
            if (ball.IsExist)
            {
                _view.ExtDeviceX = ball.x;
                _view.ExtDeviceY = ball.z;
            }
            _view.BallDetectStatus(LanguageManager.Instance.GetString(ball.IsExist ? "CALIB_BALL_DETECTED" : "CALIB_BALL_NOT_DETECTED"));
        }
    }
}
