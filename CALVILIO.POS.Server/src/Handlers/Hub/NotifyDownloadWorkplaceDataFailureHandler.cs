/*
 * Records that a workplace client failed to download one data item. The client is identified by
 * its connection token, not by id. An unknown token raises a SyncException with
 * InvalidConnectionToken before anything changes. Otherwise the workplace's hub comms record marks
 * the given data id as failed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class NotifyDownloadWorkplaceDataFailureHandler : AutoCommitMessageHandler<NotifyDownloadWorkplaceDataFailureRequest>
    {
        private readonly IHubCommsRepository hubCommsRepository;
        private readonly IWorkplaceRepository workplaceRepository;

        public NotifyDownloadWorkplaceDataFailureHandler(IHubCommsRepository hubCommsRepository, IWorkplaceRepository workplaceRepository)
        {
            this.hubCommsRepository = hubCommsRepository;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(NotifyDownloadWorkplaceDataFailureRequest request)
        {
            var workplace = workplaceRepository.FindByConnectionToken(request.ConnectionToken);
            if (workplace == null)
            {
                throw new SyncException(SyncErrorCode.InvalidConnectionToken, Localize.Text(Res.Msg.MSG_INVALID_CONNECTION_TOKEN));
            }
            // The error message is stored exactly as the client sent it.
            hubCommsRepository.FindByWorkplace(workplace).DownloadFailure(request.DataId, request.ErrorMessage);
            return new NotifyDownloadWorkplaceDataFailureResponse();
        }
    }
}
