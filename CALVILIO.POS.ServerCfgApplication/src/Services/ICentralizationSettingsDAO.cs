/*
 * Reads workplace information and reports whether pending data exists, for the centralization
 * settings.
 */
using CALVILIO.POS.ServerCfgApplication.Management.Centralization;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface ICentralizationSettingsDAO
    {
        WorkplaceInfo GetWorkplaceInfo();
        bool ExistsPendingData();
    }
}
