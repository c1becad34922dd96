/*
 * Members shared by every page: refresh localized text before showing, and show errors.
 */
namespace CalibrationLE.Views.Pages
{
    /// <summary>
    /// ウィザードの1ページ
    /// </summary>
    public interface IWizardPageView
    {
        void SetTextToDisplay();
        void ShowError(string message);
    }
}
