/*
 * Holds the user settings that are read from and written to settings.json as one object. Any
 * property the file does not set keeps the default shown here. The three unit properties are
 * positions in the MeasurementUnits lists, and VisibleItems holds EnumCategory values, so both
 * must stay in step with those lists and that enum.
 */
using System.Collections.Generic;
using FOCUSLE.Util;
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Model
{
    /// <summary>
    /// ユーザー設定(settings.json)
    /// </summary>
    public class AppSettings
    {
        public string ActivationCode { get; set; }
        public DispLanguageEnum DispLanguage { get; set; } = DispLanguageEnum.ENGLISH;
        public bool RightStance { get; set; } = true;

        // MeasurementUnitsの各リストのインデックス
        public int DistanceUnit { get; set; }
        /// <summary>
        /// With the default 0 for all three units, distances are shown in yards, short lengths in
        /// feet and speeds in mph, following the order of the MeasurementUnits lists.
        /// </summary>
        public int ShortUnit { get; set; }
        public int SpeedUnit { get; set; }

        // 表示する3つの計測項目(EnumCategoryの値)
        public List<int> VisibleItems { get; set; } = new List<int>
        {
            (int)EnumCategory.BallSpeed, (int)EnumCategory.Carry, (int)EnumCategory.Total
        };

        // ショット表示色(ARGB)
        public int ShotColor { get; set; } = -1;

        /// <summary>
        /// データタイルに表示できる計測項目
        /// </summary>
        public static List<EnumCategory> GetDisplayMeasurementList()
        {
            // Builds a new list of ten categories on each call, so a caller that changes its copy
            // does not affect later calls.
            return new List<EnumCategory>
            {
                EnumCategory.BallSpeed, EnumCategory.LaunchAngle, EnumCategory.LaunchDirection,
                EnumCategory.BackSpin, EnumCategory.SideSpin, EnumCategory.Carry,
                EnumCategory.Total, EnumCategory.Offline, EnumCategory.Height, EnumCategory.ClubSpeed
            };
        }
    }
}
