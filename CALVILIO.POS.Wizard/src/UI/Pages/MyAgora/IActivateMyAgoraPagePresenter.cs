/*
 * Page presenter that may attempt a user registration from the wizard state, returning a bool
 * result.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.Pages.MyAgora
{
    public interface IActivateMyAgoraPagePresenter : IWizardPagePresenter
    {
        bool TryRegisterUserIfNeeded(WizardState wizardState);
    }
}
