/*
 * Runs work on the control's UI thread. From another thread, Invoke blocks until the work ends and
 * passes back its result or exception; otherwise the work runs at once.
 */
using System;
using System.Windows.Forms;

namespace FOCUSLE.View
{
    /// <summary>
    /// Presenterがどのスレッドから呼んでも、コントロールはUIスレッドで操作する
    /// </summary>
    internal static class ViewThread
    {
        public static void RunOnUi(this Control control, Action action)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }

        public static T RunOnUi<T>(this Control control, Func<T> func)
        {
            return control.InvokeRequired ? (T)control.Invoke(func) : func();
        }
    }
}
