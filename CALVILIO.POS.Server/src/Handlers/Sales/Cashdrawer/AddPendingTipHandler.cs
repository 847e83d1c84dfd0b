/*
 * Records a tip amount as pending on the point of sale that sent the request, writes an audit
 * trace of it and returns an empty response. The point of sale is looked up by the sender's id, so
 * the request must carry one, and the auto-commit base class takes care of committing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class AddPendingTipHandler : AutoCommitMessageHandler<AddPendingTipRequest>
    {
        #region Constructor

        public AddPendingTipHandler(IPosRepository posRepository, IAuditEventDAO auditory)
        {
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        #endregion

        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        #region Overrides

        /// <summary>
        /// The tip is added before the audit trace is built, so if the domain call throws, no trace
        /// is registered.
        /// </summary>
        protected override AbstractMessage Process(AddPendingTipRequest request)
        {
            posRepository.FindById(request.Sender.PosId!.Value)
                .AddPendingTip(request.TipToAdd);

            AuditAddTip(request);

            return new AddPendingTipResponse();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The trace holds the event type, the request and a localized message filled in with the
        /// added amount, and is then handed to the audit DAO.
        /// </summary>
        private void AuditAddTip(AddPendingTipRequest request)
        {
            var trace = Services.Audit
                .Event(AuditEventType.Pos_AddPendingTip, request)
                .Text(Msg.MSG_POS_PENDING_TIP_ADDED, request.TipToAdd);

            auditory.Register(trace);
        }

        #endregion
    }
}
