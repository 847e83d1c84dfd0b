using CALVILIO.Common.Validation;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Services
{
    /// <summary>
    /// Checks the module settings before the modules are activated.
    /// </summary>
    public interface IModuleActivationValidator : IValidator<ServerSettings>
    {
    }
}
