/*
 * Contract for a modal dialog that sets which measurements are visible and which distance, short
 * and speed units are used. Unit and measurement names are filled by the Set methods, and the
 * choices are read and written as indices.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FOCUSLE.Core.View.ChildViews
{
    public interface IConfigureVisibleMeasurementsView
    {
        event System.EventHandler OkClicked;
        event System.EventHandler CancelClicked;

        int DistanceUnitIndex { get; set; }
        int ShortUnitIndex { get; set; }
        int SpeedUnitIndex { get; set; }
        List<int> VisibleMeasurements { get; set; }

        void SetDistanceUnits(List<string> units);
        void SetShortUnits(List<string> units);
        void SetSpeedUnits(List<string> units);
        void SetMeasurements(List<string> measurements_string);

        DialogResult ShowDialog();
    }
}
