using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the names of the additional price lists.
    /// </summary>
    public interface IWizardStateSpecialPriceListValidator : IValidator<WizardState>
    {
    }
}
