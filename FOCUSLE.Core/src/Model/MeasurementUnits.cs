/*
 * Supplies the language keys for unit choices and measurement names. List positions are the
 * indices stored in AppSettings and tested in MeasurementSetting.Convert, so reordering an entry
 * changes what saved settings mean.
 */
using System.Collections.Generic;
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Model
{
    /// <summary>
    /// 単位の表示文字列キー(AppSettingsの単位インデックスの順)
    /// </summary>
    public static class MeasurementUnits
    {
        public static List<string> GetDistanceUnitStrings()
        {
            return new List<string> { "UNIT_YARD", "UNIT_METER" };
        }

        public static List<string> GetShortUnitStrings()
        {
            return new List<string> { "UNIT_FEET", "UNIT_METER" };
        }

        public static List<string> GetSpeedUnitStrings()
        {
            return new List<string> { "UNIT_MPH", "UNIT_KMH", "UNIT_MPS" };
        }
    }

    /// <summary>
    /// 計測項目の表示文字列キー
    /// </summary>
    public static class EnumMeasurementString
    {
        public static string GetString(EnumCategory category)
        {
            // For example, BallSpeed gives the key MEASUREMENT_BALLSPEED.
            return "MEASUREMENT_" + category.ToString().ToUpperInvariant();
        }
    }
}
