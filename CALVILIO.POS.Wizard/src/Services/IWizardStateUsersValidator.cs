using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the user names entered in the wizard.
    /// </summary>
    public interface IWizardStateUsersValidator : IValidator<WizardState>
    {
    }
}
