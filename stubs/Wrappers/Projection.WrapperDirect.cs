// Stand-in for the maker's Projection.WrapperDirect library: the display and calibration types the programs use.
using System;

namespace Projection.WrapperDirect.Parameter
{
    /// <summary>
    /// 投影先ディスプレイの位置と大きさ
    /// </summary>
    public class Display
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}

namespace Projection.WrapperDirect.Setting
{
    public class Point
    {
        public float X { get; set; }
        public float Y { get; set; }
    }

    public class CalibrationPoint
    {
        // 計測器の座標
        public Point Ideal { get; set; } = new Point();
        // プロジェクターの座標
        public Point Projector { get; set; } = new Point();
    }

    /// <summary>
    /// 計測器の座標と床の四隅の対応
    /// </summary>
    public class CalibrationDeviceAndPhysical
    {
        public CalibrationPoint LeftTop { get; set; } = new CalibrationPoint();
        public CalibrationPoint RightTop { get; set; } = new CalibrationPoint();
        public CalibrationPoint RightBottom { get; set; } = new CalibrationPoint();
        public CalibrationPoint LeftBottom { get; set; } = new CalibrationPoint();
    }

    /// <summary>
    /// 一つの構えのキャリブレーション結果
    /// </summary>
    public class Configuration
    {
        public Parameter.Display Display { get; set; } = new Parameter.Display();
        public CalibrationDeviceAndPhysical CalibrationDeviceAndPhysical { get; set; } = new CalibrationDeviceAndPhysical();
        public bool UpsideDown { get; set; }
        public string PaperSize { get; set; } = "A4";
        // 基準線の回転(度)
        public int Rotation { get; set; }
        // 四角の大きさ(%)
        public int FieldOfView { get; set; } = 100;
    }
}

namespace Projection.WrapperDirect.Direct
{
    /// <summary>
    /// The connection to the ProjectionManager program: the stand-in prints each command on standard output.
    /// </summary>
    public class ProjectionManager
    {
        public string ExePath { get; }

        public ProjectionManager(string exePath)
        {
            ExePath = exePath;
        }

        public void Send(string command)
        {
            Console.WriteLine("ProjectionMapping." + command);
            Console.Out.Flush();
        }
    }
}
