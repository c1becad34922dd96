using System.Collections.Generic;
using Projection.WrapperDirect.Setting;

namespace FOCUSLE.Integration
{
    /// <summary>
    /// プロジェクターへの描画(ProjectionManager)
    /// </summary>
    public interface IProjectionMapping
    {
        void Initialize(string activationCode, string softwareName, string softwareVersion, Configuration config, bool isFloorProjection);
        void Destroy();
        void SetShotColor(int argb);
        void HidePreview();
        // ボールの位置(計測器の座標)に基準マークを表示
        void ShowStandard(float x, float z, bool ballExists);
        void ShowStandardToCenter(bool ballExists);
        void HideStandard();
        void ShowReadingRange(float centerX, float centerZ, float scaleX, float scaleZ);
        void HideReadingRange();
        // visibleMeasurementsのEnumCategoryの値を表示
        void ShowShot(ShotInfo shot, List<int> visibleMeasurements);
        void HideShot();
    }
}
