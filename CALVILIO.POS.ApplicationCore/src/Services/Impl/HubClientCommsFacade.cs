/*
 * Sends the workplace sync requests to a remote hub. Each method gets a typed request from the
 * message factory, fills in the connection token and its own arguments, and passes the request to
 * the proxy. DownloadData and ValidateConnectionToken cast the reply with As<T> and return its
 * payload. The notify and upload methods ignore whatever Process returns.
 */
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class HubClientCommsFacade : ICommsFacade
    {
        private readonly IMessageFactory messageFactory;
        private readonly IRemoteHubProxy proxy;
        private readonly ISystemEnvironment environment;

        public HubClientCommsFacade(IRemoteHubProxy proxy, IMessageFactory messageFactory, ISystemEnvironment environment)
        {
            this.proxy = proxy;
            this.messageFactory = messageFactory;
            this.environment = environment;
        }

        /// <summary>
        /// Sends the last notification number already received, along with the running application
        /// version. The hub's reply is cast to a DownloadWorkplaceDataResponse, and its Data is
        /// returned.
        /// </summary>
        public HubDataDTO DownloadData(string connectionToken, WorkplaceLicenseType licenseType, long lastDownloadedNotification)
        {
            var request = this.messageFactory.Create<DownloadWorkplaceDataRequest>();
            request.ConnectionToken = connectionToken;
            request.ClientVersion = this.environment.ApplicationVersion;
            request.LastDownloadedNotification = lastDownloadedNotification;
            request.LicenseType = licenseType;
            return this.proxy.Process(request).As<DownloadWorkplaceDataResponse>().Data;
        }

        /// <summary>
        /// Reports that the download identified by dataId was applied. The failure variant below
        /// also sends an error text.
        /// </summary>
        public void NotifyDownloadSuccess(string connectionToken, string dataId)
        {
            var request = this.messageFactory.Create<NotifyDownloadWorkplaceDataSuccessRequest>();
            request.ConnectionToken = connectionToken;
            request.DataId = dataId;
            this.proxy.Process(request);
        }

        public void NotifyDownloadFailure(string connectionToken, string dataId, string errorMessage)
        {
            var request = this.messageFactory.Create<NotifyDownloadWorkplaceDataFailureRequest>();
            request.ConnectionToken = connectionToken;
            request.DataId = dataId;
            request.ErrorMessage = errorMessage;
            this.proxy.Process(request);
        }

        /// <summary>
        /// Only the token and license type are sent. The result is taken from the cast
        /// ValidateWorkplaceConnectionTokenResponse.
        /// </summary>
        public ConnectionTokenValidationResultDTO ValidateConnectionToken(string connectionToken, WorkplaceLicenseType licenseType)
        {
            var request = messageFactory.Create<ValidateWorkplaceConnectionTokenRequest>();
            request.ConnectionToken = connectionToken;
            request.LicenseType = licenseType;

            var response = proxy.Process(request).As<ValidateWorkplaceConnectionTokenResponse>();

            return response.Result;
        }

        /// <summary>
        /// Unlike DownloadData, this request carries no client version.
        /// </summary>
        public void UploadData(string connectionToken, WorkplaceLicenseType licenseType, UploadMessageDTO message)
        {
            var request = messageFactory.Create<UploadWorkplaceDataRequest>();
            request.ConnectionToken = connectionToken;
            request.Message = message;
            request.LicenseType = licenseType;
            this.proxy.Process(request);
        }
    }
}
