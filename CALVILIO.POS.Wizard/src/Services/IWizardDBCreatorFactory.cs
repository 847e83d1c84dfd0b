/*
 * Contract for picking the database creator that suits a wizard state.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    public interface IWizardDBCreatorFactory
    {
        IWizardDBCreator Create(WizardState state);
    }
}
