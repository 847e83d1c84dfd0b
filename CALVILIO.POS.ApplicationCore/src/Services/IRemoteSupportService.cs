/*
 * Connects remote support and reports the distributor support state and message.
 */
namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IRemoteSupportService
    {
        void Connect();
        bool IsDistributorSupportEnabled();
        string GetDistributorSupportMessage();
    }
}
