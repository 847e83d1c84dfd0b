/*
 * Gateway for hub communication. Every call carries a connection token, and every call except the
 * two notifications also carries a workplace license type. DownloadData takes the id of the last
 * notification already downloaded, and the caller then reports success or failure for the returned
 * data id.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Common.Licensing;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface ICommsFacade
    {
        HubDataDTO DownloadData(string connectionToken, WorkplaceLicenseType licenseType, long lastDownloadedNotificationId);
        void NotifyDownloadSuccess(string connectionToken, string dataId);
        void NotifyDownloadFailure(string connectionToken, string dataId, string errorMessage);
        ConnectionTokenValidationResultDTO ValidateConnectionToken(string hubConnectionToken, WorkplaceLicenseType licenseType);
        void UploadData(string connectionToken, WorkplaceLicenseType licenseType, UploadMessageDTO message);
    }
}
