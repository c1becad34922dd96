/*
 * Contract for the device calibration steps. ProjectorX and ProjectorY hold the marker position
 * that the presenter moves and projects. ExtDeviceX and ExtDeviceY show the ball position reported
 * by the device. Each arrow button raises separate down and up events for hold-to-repeat.
 */
using System;

namespace CalibrationLE.Views.Pages
{
    /// <summary>
    /// 計測器キャリブレーション(四隅にボールを置く)
    /// </summary>
    public interface IExtDeviceCalibrationView : IWizardPageView
    {
        float ProjectorX { get; set; }
        float ProjectorY { get; set; }
        float ExtDeviceX { get; set; }
        float ExtDeviceY { get; set; }

        event EventHandler MoveLeftButtonMouseDown;
        event EventHandler MoveLeftButtonMouseUp;
        event EventHandler MoveRightButtonMouseDown;
        event EventHandler MoveRightButtonMouseUp;
        event EventHandler MoveUpButtonMouseDown;
        event EventHandler MoveUpButtonMouseUp;
        event EventHandler MoveDownButtonMouseDown;
        event EventHandler MoveDownButtonMouseUp;

        // page: 0 左上, 1 右上, 2 右下, 3 左下
        void ShowExplain(int page, bool rightStance);
        /// <summary>
        /// Used as the modulus when cycling through the explanation images.
        /// </summary>
        int GetImageListCount();
        void SetExplainImageIndex(int index);
        void SetExplainPutBallImage(int page);
        void BallDetectStatus(string msg);
    }
}
