/*
 * Contract for the page that sizes the projected square to the paper and turns its reference line.
 * Each adjust button raises separate down and up events so the presenter can repeat the step while
 * it is held. PaperSize, Rotation and FieldOfView mirror the values being projected.
 */
using System;
using CalibrationLE.Views.Pages;

namespace CalibrationLE.Interfaces.Views
{
    /// <summary>
    /// 四角を用紙に合わせ、基準線を回す
    /// </summary>
    public interface IProjectorCalibrationView : IWizardPageView
    {
        string PaperSize { get; set; }
        int Rotation { get; set; }
        int FieldOfView { get; set; }

        event EventHandler EnlargeButtonMouseDown;
        event EventHandler EnlargeButtonMouseUp;
        event EventHandler ShrinkButtonMouseDown;
        event EventHandler ShrinkButtonMouseUp;
        event EventHandler ClockwiseButtonMouseDown;
        event EventHandler ClockwiseButtonMouseUp;
        event EventHandler CounterclockwiseButtonMouseDown;
        event EventHandler CounterclockwiseButtonMouseUp;
        event EventHandler A4Clicked;
        event EventHandler LetterClicked;
    }
}
