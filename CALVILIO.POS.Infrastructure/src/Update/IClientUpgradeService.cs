/*
 * Contract for finding an available client upgrade from the URL of a version XML document.
 */
using CALVILIO.POS.Infrastructure.Update;

namespace CALVILIO.POS.Infrastructure.Update
{
    public interface IClientUpgradeService
    {
        ClientUpgrade GetAvailableUpgrade( string urlToDownloadVersionXml );
    }
}
