/*
 * Emailing page presenter that can also send a test using the wizard state.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.Pages.Emailing
{
    public interface IActivateEmailingPagePresenter : IWizardPagePresenter
    {
        void SendTest(WizardState wizardState);
    }
}
