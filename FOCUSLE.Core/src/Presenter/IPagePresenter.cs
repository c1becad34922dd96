/*
 * Lifecycle and notifications for one page: the host awaits ActivateAsync with a PageInfo, later
 * awaits DeactivateAsync, and listens to the events.
 */
using System;
using System.Threading.Tasks;

namespace FOCUSLE.Presenter
{
    public interface IPagePresenter
    {
        event EventHandler<PanelChangeEventArgs> PanelChangeEvent;
        event EventHandler ExitButtonClicked;
        event EventHandler UserCancelRequested;
        event EventHandler ForcedTermination;

        event EventHandler SettingCalibStart;
        event EventHandler SettingCalibCompleted;
        Task ActivateAsync(PageInfo pageInfo);

        Task DeactivateAsync();
    }
}
