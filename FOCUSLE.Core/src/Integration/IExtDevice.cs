/*
 * Contract for the measuring device: initialize with authentication info, list devices as "name
 * serial" strings, connect by one of those strings, and receive shot, ball and disconnect events.
 * BallLocation says whether a ball is present and where it is in device coordinates. ShotInfo
 * carries the stance and measured values keyed by category.
 */
using System;
using System.Collections.Generic;
using CertificationWrapper.Parameter;
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Integration
{
    /// <summary>
    /// 計測器(FSS)
    /// </summary>
    public interface IExtDevice : IDisposable
    {
        event EventHandler<ShotInfo> OnShot;
        /// <summary>
        /// The calibration pages take x and z from this event as each corner's device coordinates.
        /// </summary>
        event EventHandler<BallLocation> OnBallStatus;
        event EventHandler OnDisconnect;

        void Initialize(Information information);
        // "名前 シリアル番号"のリスト
        List<string> GetDevices();
        void Connect(string device);
        void Disconnect();
        // JSONファイルのショットを計測したものとして通知する
        void TestShot(string file);
    }

    /// <summary>
    /// ボールの有無と位置(計測器の座標)
    /// </summary>
    public class BallLocation
    {
        public bool IsExist { get; set; }
        public float x { get; set; }
        public float z { get; set; }
    }

    public class Shot
    {
        public bool RightStance { get; set; }
    }

    /// <summary>
    /// 計測されたショット
    /// </summary>
    public class ShotInfo
    {
        public Shot shot { get; set; } = new Shot();
        public Dictionary<EnumCategory, float> Values { get; set; } = new Dictionary<EnumCategory, float>();
    }
}
