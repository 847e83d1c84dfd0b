/*
 * Starts a SmartMenu publish by waking the upload manager, unless the service already reports a
 * publish in progress. The same response is returned either way, so the client learns the outcome
 * by polling the publish status.
 */
using CALVILIO.POS.Bus.Backups.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus
{
    public class StartPublishDigitalMenusHandler : AutoCommitMessageHandler<StartPublishDigitalMenusRequest>
    {
        private readonly ISmartMenuUploadManager uploadManager;
        private readonly ISmartMenuService service;

        public StartPublishDigitalMenusHandler(ISmartMenuService service, ISmartMenuUploadManager uploadManager)
        {
            this.service = service;
            this.uploadManager = uploadManager;
        }

        protected override AbstractMessage Process(StartPublishDigitalMenusRequest message)
        {
            // This check keeps a request made while a publish is running from waking the upload
            // manager again.
            if (!this.service.PublishStatus.IsPublishing)
            {
                this.uploadManager.Awake();
            }
            return new StartBackupResponse();
        }
    }
}
