using CALVILIO.Common.Validation;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Services
{
    /// <summary>
    /// Checks the automatic backup settings before they are saved.
    /// </summary>
    public interface IBackupSettingsValidator : IValidator<ServerSettings>
    {
    }
}
