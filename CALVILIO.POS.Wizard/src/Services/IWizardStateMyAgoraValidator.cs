using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the online account credentials when the account is turned on.
    /// </summary>
    public interface IWizardStateMyAgoraValidator : IValidator<WizardState>
    {
    }
}
