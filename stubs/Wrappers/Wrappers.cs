// Stand-in for the maker's measurement, certification and log-transfer wrapper libraries: only the types the programs use.

namespace Projection.WrapperIndirection.Measurement
{
    /// <summary>
    /// 計測項目
    /// </summary>
    public enum EnumCategory
    {
        BallSpeed = 0,
        LaunchAngle,
        LaunchDirection,
        BackSpin,
        SideSpin,
        Carry,
        Total,
        Offline,
        Height,
        ClubSpeed
    }
}

namespace CertificationWrapper.Parameter
{
    /// <summary>
    /// 認証サーバーへ渡すソフトウェア情報
    /// </summary>
    public class Information
    {
        public string ActivationCode { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwareVersion { get; set; }
        public string RestApiURL { get; set; }
    }
}

namespace Wrapper.Transfer
{
    public enum LoggingLevel
    {
        Debug = 0,
        Info,
        Error
    }
}
