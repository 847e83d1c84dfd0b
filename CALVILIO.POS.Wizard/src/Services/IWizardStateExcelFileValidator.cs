using CALVILIO.Common.Validation;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    /// <summary>
    /// Checks the price import file name when the file is to be created.
    /// </summary>
    public interface IWizardStateExcelFileValidator : IValidator<WizardState>
    {
    }
}
