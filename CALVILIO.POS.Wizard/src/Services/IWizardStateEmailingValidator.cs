using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the mail server settings when e-mailing is turned on.
    /// </summary>
    public interface IWizardStateEmailingValidator : IValidator<WizardState>
    {
    }
}
