/*
 * Creates the language and activation dialogs for a page, giving each the form that holds the page
 * as its owner. The async variants only wrap the same synchronous creation in completed tasks.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using FOCUSLE.Core.View.MainPages;

namespace FOCUSLE.View
{
    /// <summary>
    /// ページから開くダイアログを作る。ownerはダイアログを開くページ
    /// </summary>
    public class ChildViewFactory : IChildViewFactory
    {
        public Task<ILanguageSelectionView> createLanguageSelectionViewAsync(object owner)
        {
            return Task.FromResult(createLanguageSelectionView(owner));
        }

        public ILanguageSelectionView createLanguageSelectionView(object owner)
        {
            return new LanguageSelectionForm(OwnerForm(owner));
        }

        public Task<IActivationView> createActivationViewAsync(object owner)
        {
            return Task.FromResult(createActivationView(owner));
        }

        public IActivationView createActivationView(object owner)
        {
            return new ActivationForm(OwnerForm(owner));
        }

        private static Form OwnerForm(object owner)
        {
            // An owner that is not a Control, or a control not yet placed on a form, gives a null
            // owner.
            return (owner as Control)?.FindForm();
        }
    }
}
