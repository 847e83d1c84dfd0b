using CALVILIO.Common.Validation;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    /// <summary>
    /// Checks the hub settings before they are saved.
    /// </summary>
    public interface ICentralizationSettingsValidator : IValidator<ServerSettings>
    {
    }
}
