// Stand-in for the renderer (the maker's ProjectionManager program driven through Projection.WrapperDirect):
// it draws nothing and prints each call it gets, with its values, one line each on standard output.
using System.Collections.Generic;
using System.Linq;
using FOCUSLE.Util;
using Projection.WrapperDirect.Direct;
using Projection.WrapperDirect.Setting;
using Projection.WrapperIndirection.Measurement;

namespace FOCUSLE.Integration
{
    public class ProjectionMapping : IProjectionMapping
    {
        private readonly ILogger _logger;
        private readonly ProjectionManager _manager;

        public ProjectionMapping(ILogger logger, string projectionManagerPath, bool mainProgram, bool devAuth)
        {
            _logger = logger;
            _manager = new ProjectionManager(projectionManagerPath);
            Send($"Create path={projectionManagerPath} main={mainProgram} devAuth={devAuth}");
        }

        private void Send(string command)
        {
            _logger.Debug("ProjectionMapping." + command);
            _manager.Send(command);
        }

        public void Initialize(string activationCode, string softwareName, string softwareVersion, Configuration config, bool isFloorProjection)
        {
            var d = config.Display;
            Send($"Initialize code={activationCode} name={softwareName} version={softwareVersion} display={d.X},{d.Y},{d.Width}x{d.Height} floor={isFloorProjection}");
        }

        public void Destroy() { Send("Destroy"); }
        public void SetShotColor(int argb) { Send($"SetShotColor argb={argb:X8}"); }
        public void HidePreview() { Send("HidePreview"); }
        public void ShowStandard(float x, float z, bool ballExists) { Send($"ShowStandard x={x} z={z} ball={ballExists}"); }
        public void ShowStandardToCenter(bool ballExists) { Send($"ShowStandardToCenter ball={ballExists}"); }
        public void HideStandard() { Send("HideStandard"); }
        public void ShowReadingRange(float centerX, float centerZ, float scaleX, float scaleZ) { Send($"ShowReadingRange cx={centerX} cz={centerZ} sx={scaleX} sz={scaleZ}"); }
        public void HideReadingRange() { Send("HideReadingRange"); }
        public void HideShot() { Send("HideShot"); }
        public void SetDisplay(Projection.WrapperDirect.Parameter.Display d, bool upsideDown) { Send($"SetDisplay display={d.X},{d.Y},{d.Width}x{d.Height} upsideDown={upsideDown}"); }
        public void ShowSquare(int fieldOfView, int rotation, string paperSize) { Send($"ShowSquare fieldOfView={fieldOfView} rotation={rotation} paper={paperSize}"); }
        public void ShowCalibrationPoint(float x, float y) { Send($"ShowCalibrationPoint x={x:0.00} y={y:0.00}"); }

        public void ShowShot(ShotInfo shot, List<int> visibleMeasurements)
        {
            var items = visibleMeasurements.Select(v => (EnumCategory)v)
                .Select(c => $"{c}={(shot.Values.ContainsKey(c) ? shot.Values[c].ToString("0.0") : "-")}");
            Send($"ShowShot right={shot.shot.RightStance} {string.Join(" ", items)}");
        }
    }
}
