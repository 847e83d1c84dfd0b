/*
 * Handles a hub request to wake the download data manager: Process calls Awake on the injected
 * manager and always replies with an empty AwakeDownloadWorkplaceDataResponse, whatever the
 * request contains.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class AwakeDownloadWorkplaceDataHandler : AutoCommitMessageHandler<AwakeDownloadWorkplaceDataRequest>
    {
        private readonly IDownloadDataManager manager;

        public AwakeDownloadWorkplaceDataHandler(IDownloadDataManager manager)
        {
            this.manager = manager;
        }

        protected override AbstractMessage Process(AwakeDownloadWorkplaceDataRequest request)
        {
            manager.Awake();
            return new AwakeDownloadWorkplaceDataResponse();
        }
    }
}
