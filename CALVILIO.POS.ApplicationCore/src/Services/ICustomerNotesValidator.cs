using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.ApplicationCore.Services
{
    /// <summary>
    /// Checks a customer's notes before they are saved.
    /// </summary>
    public interface ICustomerNotesValidator : IValidator<CustomerForEditionDTO>
    {
    }
}
