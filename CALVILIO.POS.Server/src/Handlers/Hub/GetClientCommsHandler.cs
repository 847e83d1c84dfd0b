/*
 * Reports the communications state of the local workplace. It requires the single workplace from
 * the repository to exist and have communications enabled, then merges its client comms record,
 * the server settings, the application version and the upload queue length into one DTO. Settings
 * and queue length are read on each call.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class GetClientCommsHandler : AutoCommitMessageHandler<GetClientCommsRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IHubClientCommsRepository clientCommsRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly ISystemEnvironment environment;
        private readonly IUploadDataQueue queue;

        public GetClientCommsHandler(IObjectPersister<ServerSettings> settingsStore, IWorkplaceRepository workplaceRepository, IHubClientCommsRepository clientCommsRepository, ISystemEnvironment environment, IUploadDataQueue queue)
        {
            this.settingsStore = settingsStore;
            this.workplaceRepository = workplaceRepository;
            this.clientCommsRepository = clientCommsRepository;
            this.environment = environment;
            this.queue = queue;
        }

        protected override AbstractMessage Process(GetClientCommsRequest request)
        {
            // Get takes no id, so this reads the one workplace the repository holds rather than
            // one named by the request.
            Domain.Restaurant.Workplace workplace = workplaceRepository.Get();
            // Check.Require fails both when no workplace exists and when its communications are
            // disabled, before any comms lookup.
            Check.Require(workplace != null && workplace.EnableCommunications, "El local no tiene las comunicaciones habilitadas");
            var comms = clientCommsRepository.GetByWorkplace(workplace);

            var settings = settingsStore.Load();

            // Check and download or upload fields come from the comms record. CheckVersion is this
            // application's version, and DownloadIntervalInSeconds is the server's hub connect
            // interval.
            return new GetClientCommsResponse
            {
                Comms = new HubClientCommsDTO
                {
                    WorkplaceId = workplace.Id,
                    WorkplaceName = workplace.Name,
                    CheckDate = comms.CheckDate,
                    DownloadStatus = comms.DownloadStatus,
                    DownloadConfirmationDate = comms.DownloadConfirmationDate,
                    DownloadErrorMessage = comms.DownloadErrorMessage,
                    UploadStatus = comms.UploadStatus,
                    UploadDate = comms.UploadDate,
                    UploadErrorMessage = comms.UploadErrorMessage,
                    CheckVersion = environment.ApplicationVersion,
                    HubVersion = comms.HubVersion,
                    DownloadIntervalInSeconds = settings.HubConnectIntervalInSeconds,
                    UploadQueueLength = queue.GetLength()
                }
            };
        }
    }
}
