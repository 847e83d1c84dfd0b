using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the company data entered in the wizard.
    /// </summary>
    public interface IWizardStateCompanyValidator : IValidator<WizardState>
    {
    }
}
