/*
 * Holds the calibration result for each stance, plus the projection and external device details,
 * and a repository subclass that reads and writes it as JSON through ModelRepository. A stance
 * counts as calibrated only when its Configuration is not null.
 */
using Projection.WrapperDirect.Setting;

namespace FOCUSLE.Model
{
    /// <summary>
    /// CalibrationLEが書き、メインプログラムが読むキャリブレーション情報
    /// </summary>
    public class CalibrationInfo
    {
        public Configuration RightConfig { get; set; }
        public Configuration LeftConfig { get; set; }
        public bool IsFloorProjection { get; set; } = true;
        public string ExtDeviceName { get; set; }
        public string ExtDeviceSN { get; set; }

        /// <summary>
        /// 構えのキャリブレーション結果。未キャリブレーションならnull
        /// </summary>
        public Configuration GetConfig(bool right)
        {
            return right ? RightConfig : LeftConfig;
        }

        public bool IsCalibrated(bool right)
        {
            return GetConfig(right) != null;
        }
    }

    public class CalibrationInfoRepository : ModelRepository<CalibrationInfo>
    {
        /// <summary>
        /// Adds no behavior; the path and logger go straight to ModelRepository.
        /// </summary>
        public CalibrationInfoRepository(string path, Util.ILogger logger) : base(path, logger)
        {
        }
    }
}
