/*
 * Removes a tip amount from the pending tips of the sender's point of sale, writes an audit trace
 * of it and returns an empty response. It follows the same flow as adding a pending tip: domain
 * change first, then audit, with the commit left to the auto-commit base class.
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
    public class ExtractPendingTipHandler : AutoCommitMessageHandler<ExtractPendingTipRequest>
    {
        #region Constructor

        public ExtractPendingTipHandler(IPosRepository posRepository, IAuditEventDAO auditory)
        {
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        #endregion

        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        #region Overrides

        protected override AbstractMessage Process(ExtractPendingTipRequest request)
        {
            // The response carries no data, so creating it before the domain call has no effect on
            // the result.
            var response = new ExtractPendingTipResponse();

            posRepository.FindById(request.Sender.PosId!.Value)
                .ExtractPendingTip(request.TipToExtract);

            AuditPendingTipExtraction(request);

            return response;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The trace holds the event type, the request and a localized message filled in with the
        /// extracted amount. It is registered only after ExtractPendingTip returns without
        /// throwing.
        /// </summary>
        private void AuditPendingTipExtraction(ExtractPendingTipRequest request)
        {
            var trace = Services.Audit
                .Event(AuditEventType.Pos_ExtractPendingTip, request)
                .Text(Msg.MSG_POS_PENDING_TIP_EXTRACTED, request.TipToExtract);

            auditory.Register(trace);
        }

        #endregion
    }
}
