/*
 * Keeps a copy of the three unit indices from AppSettings and converts raw metric readings into
 * those units for display. Update must be called after the settings change, because the values are
 * copied rather than read live.
 */
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Model
{
    /// <summary>
    /// 計測器へ渡す表示単位
    /// </summary>
    public class MeasurementSetting
    {
        public int DistanceUnit { get; private set; }
        public int ShortUnit { get; private set; }
        public int SpeedUnit { get; private set; }

        public void Update(AppSettings settings)
        {
            DistanceUnit = settings.DistanceUnit;
            ShortUnit = settings.ShortUnit;
            SpeedUnit = settings.SpeedUnit;
        }

        /// <summary>
        /// 計測器の値(m, m/s)を設定した単位に変換する
        /// </summary>
        public float Convert(EnumCategory category, float value)
        {
            switch (category)
            {
                case EnumCategory.Carry:
                case EnumCategory.Total:
                    // Index 0 means yards and any other index leaves meters: a carry of 100 m
                    // becomes 109.361 yd.
                    return DistanceUnit == 0 ? value * 1.09361f : value;           // yard / m
                case EnumCategory.Offline:
                case EnumCategory.Height:
                    return ShortUnit == 0 ? value * 3.28084f : value;              // ft / m
                case EnumCategory.BallSpeed:
                case EnumCategory.ClubSpeed:
                    // Index 0 gives mph and 1 gives km/h, so 40 m/s becomes about 89.48 mph or 144
                    // km/h; 2 or any other index keeps m/s.
                    return SpeedUnit == 0 ? value * 2.23694f : SpeedUnit == 1 ? value * 3.6f : value;   // mph / km/h / m/s
                default:
                    // Angles, spins and every other category pass through unchanged.
                    return value;
            }
        }
    }
}
