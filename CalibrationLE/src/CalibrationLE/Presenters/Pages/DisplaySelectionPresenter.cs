/*
 * Lets the user choose which screen receives the projection and set floor projection, upside down
 * and stance. Activate copies the page data into the view, and Next writes floor projection and
 * upside down back. The display and stance go into the data as soon as they change. Each display
 * change is stored in the stance's Config and sent straight to the projection so the user sees the
 * result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CalibrationLE.Views.Pages;
using FOCUSLE.Integration;
using FOCUSLE.Util;
using Projection.WrapperDirect.Parameter;

namespace CalibrationLE.Presenters.Pages
{
    /// <summary>
    /// 投影ディスプレイ・床投影・上下反転・打席を選ぶ。
    /// secondStanceの時はもう一方の打席のキャリブレーションなので、床投影と打席は変えられない
    /// </summary>
    public class DisplaySelectionPresenter : IPagePresenter
    {
        private readonly IDisplaySelectionView _view;
        private readonly IProjectionMapping _projectionMapping;
        private readonly ILogger _logger;
        private readonly bool _secondStance;
        private CalibrationPageData _data;
        private int _screenIndex = -1;

        public DisplaySelectionPresenter(IDisplaySelectionView view, IProjectionMapping projectionMapping, ILogger logger, bool secondStance)
        {
            _view = view;
            _projectionMapping = projectionMapping;
            _logger = logger;
            _secondStance = secondStance;

            _view.ChangeClicked += OnChangeClicked;
            _view.UpsideDownChanged += OnUpsideDownChanged;
            _view.StanceChanged += OnStanceChanged;
        }

        public void Activate(CalibrationPageData data)
        {
            _data = data;
            _view.SetButtonExplanation();
            _view.RightStance = data.RightStance;
            _view.IsFloorProjection = data.Info.IsFloorProjection;
            _view.UpsideDown = data.Config.UpsideDown;
            if (_secondStance)
            {
                _view.DisableSelectChange();
            }
            else
            {
                _view.EnableSelectChange();
            }
            // The screen is chosen only on the first activation and kept afterwards. It picks the
            // first screen whose name differs from this window's display; when every name matches,
            // FindIndex gives -1 and Math.Max falls back to 0.
            if (_screenIndex < 0)
            {
                // 最初は自分の画面以外のディスプレイに投影する
                var screens = Screen.AllScreens.ToList();
                _screenIndex = Math.Max(0, screens.FindIndex(s => s.DeviceName != _view.MyDisplayName));
            }
            ShowDisplay();
        }

        public bool Next()
        {
            _data.Info.IsFloorProjection = _view.IsFloorProjection;
            _data.Config.UpsideDown = _view.UpsideDown;
            return true;
        }

        public void Deactivate()
        {
        }

        private void ShowDisplay()
        {
            // The modulo keeps a stored index usable if screens were removed since it was chosen:
            // index 2 with two screens shows screen 0.
            var screen = Screen.AllScreens[_screenIndex % Screen.AllScreens.Length];
            _data.Config.Display = new Display { X = screen.Bounds.X, Y = screen.Bounds.Y, Width = screen.Bounds.Width, Height = screen.Bounds.Height };
            _logger.Info($"Display selected {screen.DeviceName}");
            _view.UpdateDispInfo(screen.DeviceName);
            _projectionMapping.SetDisplay(_data.Config.Display, _view.UpsideDown);
        }

        private void OnChangeClicked(object sender, EventArgs e)
        {
            // Cycles through the screens, so with three screens index 2 wraps to 0.
            _screenIndex = (_screenIndex + 1) % Screen.AllScreens.Length;
            ShowDisplay();
        }

        private void OnUpsideDownChanged(object sender, EventArgs e)
        {
            _data.Config.UpsideDown = _view.UpsideDown;
            _projectionMapping.SetDisplay(_data.Config.Display, _view.UpsideDown);
        }

        private void OnStanceChanged(object sender, EventArgs e)
        {
            // Written immediately so the wizard's next page change gives the second half the
            // opposite stance.
            _data.RightStance = _view.RightStance;
        }
    }
}
