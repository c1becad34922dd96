/*
 * Contract for the display selection page. MyDisplayName names the screen showing the wizard so
 * the presenter can project on another one. DisableSelectChange is used for the second stance.
 */
using System;

namespace CalibrationLE.Views.Pages
{
    /// <summary>
    /// 投影ディスプレイ・床投影・上下反転・打席の選択
    /// </summary>
    public interface IDisplaySelectionView : IWizardPageView
    {
        string MyDisplayName { get; }
        bool IsFloorProjection { get; set; }
        bool UpsideDown { get; set; }
        bool RightStance { get; set; }

        event EventHandler ChangeClicked;
        event EventHandler UpsideDownChanged;
        event EventHandler StanceChanged;

        void EnableSelectChange();
        void DisableSelectChange();
        void UpdateDispInfo(string DisplayName);
        void SetButtonExplanation();
    }
}
