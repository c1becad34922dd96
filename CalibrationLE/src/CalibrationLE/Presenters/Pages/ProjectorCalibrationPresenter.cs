/*
 * Adjusts the projected square to match the paper and turns its reference line, keeping field of
 * view, rotation and paper size in the stance's Config. Every change updates the view and
 * reprojects the square at once. The adjust buttons repeat through HoldRepeater while held and log
 * the result on release.
 */
using System;
using CalibrationLE.Interfaces.Views;
using FOCUSLE.Integration;
using FOCUSLE.Util;

namespace CalibrationLE.Presenters.Pages
{
    /// <summary>
    /// 投影した四角を用紙に合わせて拡大・縮小し、基準線を回す。ボタンを押している間は繰り返す
    /// </summary>
    public class ProjectorCalibrationPresenter : IPagePresenter
    {
        private readonly IProjectorCalibrationView _view;
        private readonly IProjectionMapping _projectionMapping;
        private readonly ILogger _logger;
        private readonly HoldRepeater _repeater = new HoldRepeater();
        private CalibrationPageData _data;

        public ProjectorCalibrationPresenter(IProjectorCalibrationView view, IProjectionMapping projectionMapping, ILogger logger)
        {
            _view = view;
            _projectionMapping = projectionMapping;
            _logger = logger;

            _view.EnlargeButtonMouseDown += (s, e) => _repeater.Start(() => Change(1, 0));
            _view.ShrinkButtonMouseDown += (s, e) => _repeater.Start(() => Change(-1, 0));
            _view.ClockwiseButtonMouseDown += (s, e) => _repeater.Start(() => Change(0, 1));
            _view.CounterclockwiseButtonMouseDown += (s, e) => _repeater.Start(() => Change(0, -1));
            _view.EnlargeButtonMouseUp += OnButtonMouseUp;
            _view.ShrinkButtonMouseUp += OnButtonMouseUp;
            _view.ClockwiseButtonMouseUp += OnButtonMouseUp;
            _view.CounterclockwiseButtonMouseUp += OnButtonMouseUp;
            // 選ばれた方が後に通知される
            _view.A4Clicked += (s, e) => SetPaperSize("A4");
            _view.LetterClicked += (s, e) => SetPaperSize("Letter");
        }

        /// <summary>
        /// Loads the stance's stored values into the view and projects them, so returning to the
        /// page shows the earlier adjustment.
        /// </summary>
        public void Activate(CalibrationPageData data)
        {
            _data = data;
            _view.FieldOfView = data.Config.FieldOfView;
            _view.Rotation = data.Config.Rotation;
            _view.PaperSize = data.Config.PaperSize;
            ShowSquare();
        }

        public bool Next()
        {
            return true;
        }

        public void Deactivate()
        {
            // Stops repeating if the page is left while a button is still held.
            _repeater.Stop();
        }

        private void Change(int fieldOfView, int rotation)
        {
            // Field of view never drops below 1, and rotation wraps into 0 to 359. For example,
            // rotation 0 turned counterclockwise gives (0 - 1 + 360) % 360 = 359, and 359 turned
            // clockwise gives 0.
            _data.Config.FieldOfView = Math.Max(1, _data.Config.FieldOfView + fieldOfView);
            _data.Config.Rotation = (_data.Config.Rotation + rotation + 360) % 360;
            _view.FieldOfView = _data.Config.FieldOfView;
            _view.Rotation = _data.Config.Rotation;
            ShowSquare();
        }

        /// <summary>
        /// All four buttons share this release handler, which stops the repeat and logs the final
        /// values.
        /// </summary>
        private void OnButtonMouseUp(object sender, EventArgs e)
        {
            _repeater.Stop();
            _logger.Info($"Square fieldOfView={_data.Config.FieldOfView} rotation={_data.Config.Rotation}");
        }

        private void SetPaperSize(string paperSize)
        {
            _data.Config.PaperSize = paperSize;
            _view.PaperSize = paperSize;
            ShowSquare();
        }

        private void ShowSquare()
        {
            _projectionMapping.ShowSquare(_data.Config.FieldOfView, _data.Config.Rotation, _data.Config.PaperSize);
        }
    }
}
