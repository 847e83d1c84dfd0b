/*
 * Page logic contract: reports whether navigation is allowed, is activated and deactivated with
 * the view, and may veto closing.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.Pages
{
    public interface IWizardPagePresenter
    {
        bool CanMoveNext { get; }

        bool CanMoveBack { get; }

        void Activate(IWizardView view, WizardState state);

        void Deactivate(IWizardView view);

        bool CanClose();
    }
}
