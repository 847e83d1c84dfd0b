using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Checks if a given workplace is authorized by its license
/// </summary>
public interface IWorkplaceLicenseChecker
{
    /// <summary>
    /// The result depends on the license type passed in as well as on the workplace.
    /// </summary>
    bool CanConnect(Workplace workplace, WorkplaceLicenseType licenseType);
}
