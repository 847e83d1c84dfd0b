/*
 * Contract for building a fresh wizard state, optionally in lite mode.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    public interface IWizardStateFactory
    {
        WizardState Create(bool isRuningInLiteMode = false);
    }
}
