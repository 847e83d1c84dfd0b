using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the names and number of locations of the sale centres.
    /// </summary>
    public interface IWizardStateSaleCentersValidator : IValidator<WizardState>
    {
    }
}
