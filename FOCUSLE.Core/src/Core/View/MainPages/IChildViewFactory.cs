/*
 * Creates the language-selection and activation dialogs for an owner object, each in a blocking
 * form and an awaitable form, so callers on either path get the same views.
 */
using System.Threading.Tasks;
using FOCUSLE.Core.View;
using FOCUSLE.Core.View.MainPages;
using FOCUSLE.Presenter;
using FOCUSLE.Util;
using FOCUSLE.View;

namespace FOCUSLE.Core.View.MainPages
{
    public interface IChildViewFactory
    {
        Task<ILanguageSelectionView> createLanguageSelectionViewAsync(object owner);
        ILanguageSelectionView createLanguageSelectionView(object owner);
        Task<IActivationView> createActivationViewAsync(object owner);
        IActivationView createActivationView(object owner);
    }
}
