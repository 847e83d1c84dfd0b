/*
 * Empties the whole GStock upload queue in one call, then records a single audit event that
 * carries no count or detail of what was removed. No per-entry lookup is made.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.GStock
{
    public class ClearGStockPendingUploadsHandler : AutoCommitMessageHandler<ClearGStockPendingUploadsRequest>
    {
        private readonly IGStockUploadQueue queue;
        private readonly IAuditEventDAO audit;

        public ClearGStockPendingUploadsHandler(IGStockUploadQueue queue, IAuditEventDAO audit)
        {
            this.queue = queue;
            this.audit = audit;
        }

        protected override AbstractMessage Process(ClearGStockPendingUploadsRequest request)
        {
            queue.ClearAll();
            // The audit comes after ClearAll, so if ClearAll throws, no event is registered.
            audit.Register(Audit.Event(AuditEventType.GStock_ClearUploads, request)
                                .Text(Res.Msg.MSG_GSTOCK_CLEAR_PENDING));
            return new ClearGStockPendingUploadsResponse();
        }
    }
}
