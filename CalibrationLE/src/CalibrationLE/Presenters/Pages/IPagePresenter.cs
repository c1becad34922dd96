/*
 * Defines how the wizard works with each page: Activate on entry with the stance data, Next to
 * finish or to advance within the page, and Deactivate on exit. Also defines the data object
 * passed between pages and a timer helper that repeats an action while a button is held.
 */
using FOCUSLE.Model;
using Projection.WrapperDirect.Setting;

namespace CalibrationLE.Presenters.Pages
{
    /// <summary>
    /// ウィザードのページのプレゼンター
    /// </summary>
    public interface IPagePresenter
    {
        // ページを表示する時
        void Activate(CalibrationPageData data);
        // 次へ。ページを終えて次へ進める時はtrue
        bool Next();
        // ページを離れる時
        void Deactivate();
    }

    /// <summary>
    /// ページ間で受け渡すキャリブレーション中の内容
    /// </summary>
    public class CalibrationPageData
    {
        // 保存するキャリブレーション情報
        public CalibrationInfo Info { get; set; }
        // キャリブレーション中の打席の設定
        public Configuration Config { get; set; } = new Configuration();
        // キャリブレーション中の打席
        public bool RightStance { get; set; }
    }

    /// <summary>
    /// ボタンを押している間、動作を繰り返す
    /// </summary>
    public class HoldRepeater
    {
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 100 };
        private System.Action _action;

        public HoldRepeater()
        {
            _timer.Tick += (s, e) => _action();
        }

        /// <summary>
        /// Runs the action once straight away so a short click still moves one step, then every 100
        /// ms on the UI thread until Stop.
        /// </summary>
        public void Start(System.Action action)
        {
            _action = action;
            action();
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
