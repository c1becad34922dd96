/*
 * Lets a child view be shown modally, either blocking or awaitable.
 */
using System.Threading.Tasks;

namespace FOCUSLE.Core.View.MainPages
{
    public interface IChildView
    {
        bool ShowDialogReturnOK();
        Task<bool> ShowDialogAsync();
    }
}
