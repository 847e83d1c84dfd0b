/*
 * Records that a workplace client downloaded one data item. The workplace is found by connection
 * token, and an unknown token raises a SyncException with InvalidConnectionToken before any state
 * changes. Otherwise the workplace's hub comms record marks that data id as successfully
 * downloaded.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class NotifyDownloadWorkplaceDataSuccessHandler : AutoCommitMessageHandler<NotifyDownloadWorkplaceDataSuccessRequest>
    {
        private readonly IHubCommsRepository hubCommsRepository;
        private readonly IWorkplaceRepository workplaceRepository;

        public NotifyDownloadWorkplaceDataSuccessHandler(IHubCommsRepository hubCommsRepository, IWorkplaceRepository workplaceRepository)
        {
            this.hubCommsRepository = hubCommsRepository;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(NotifyDownloadWorkplaceDataSuccessRequest request)
        {
            var workplace = workplaceRepository.FindByConnectionToken(request.ConnectionToken);
            if (workplace == null)
            {
                throw new SyncException(SyncErrorCode.InvalidConnectionToken, Localize.Text(Res.Msg.MSG_INVALID_CONNECTION_TOKEN));
            }
            // Unlike the failure path, only the data id is passed.
            hubCommsRepository.FindByWorkplace(workplace).DownloadSuccess(request.DataId);
            return new NotifyDownloadWorkplaceDataSuccessResponse();
        }
    }
}
