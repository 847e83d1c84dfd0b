/*
 * Handles a hub request to wake the upload data manager: Process calls Awake on the injected
 * manager and always replies with an empty AwakeUploadWorkplaceDataResponse, whatever the request
 * holds.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class AwakeUploadWorkplaceDataHandler : AutoCommitMessageHandler<AwakeUploadWorkplaceDataRequest>
    {
        private readonly IUploadDataManager manager;

        public AwakeUploadWorkplaceDataHandler(IUploadDataManager manager)
        {
            this.manager = manager;
        }

        protected override AbstractMessage Process(AwakeUploadWorkplaceDataRequest request)
        {
            manager.Awake();
            return new AwakeUploadWorkplaceDataResponse();
        }
    }
}
