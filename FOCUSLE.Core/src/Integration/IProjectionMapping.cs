/*
 * Contract for drawing on the projector. It covers initialization with activation details, a
 * configuration and the floor projection flag, markers for shots and balls, and three calibration
 * calls that choose the display, size the square and place the corner markers.
 */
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
        /// <summary>
        /// The calibration wizard calls this when its window closes.
        /// </summary>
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

        // キャリブレーション: 投影するディスプレイ
        void SetDisplay(Projection.WrapperDirect.Parameter.Display display, bool upsideDown);
        // キャリブレーション: 用紙に合わせる四角と基準線
        void ShowSquare(int fieldOfView, int rotation, string paperSize);
        // キャリブレーション: 角の目印(プロジェクターの座標)
        void ShowCalibrationPoint(float x, float y);
    }
}
