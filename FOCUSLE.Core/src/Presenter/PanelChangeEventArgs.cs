/*
 * Carries why a panel switch was requested; MainPresenter maps each Trigger value to the page to
 * show, with StanceChanged returning to start-up.
 */
using System;

namespace FOCUSLE.Presenter
{
    /// <summary>
    /// パネルを切り替えるイベントの引数
    /// </summary>
    public class PanelChangeEventArgs : EventArgs
    {
        /// <summary>
        /// パネルを切り替える原因
        /// </summary>
        public Trigger ChangeTrigger { get; }
        public enum Trigger
        {
            StartUpCompleted,
            PushMeasureButton,
            PushSettingButton,
            StanceChanged
        }
        public PanelChangeEventArgs(Trigger trigger)
        {
            ChangeTrigger = trigger;
        }
    }
}
