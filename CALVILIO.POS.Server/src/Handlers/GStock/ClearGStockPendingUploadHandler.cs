/*
 * Removes one pending GStock upload chosen by id and audits the removal. The id is looked up among
 * the pending uploads, so an id that is not pending changes nothing and is not audited, yet still
 * gets the same empty response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.GStock
{
    public class ClearGStockPendingUploadHandler : AutoCommitMessageHandler<ClearGStockPendingUploadRequest>
    {
        private readonly IGStockUploadQueue queue;
        private readonly IAuditEventDAO audit;

        public ClearGStockPendingUploadHandler(IGStockUploadQueue queue, IAuditEventDAO audit)
        {
            this.queue = queue;
            this.audit = audit;
        }

        protected override AbstractMessage Process(ClearGStockPendingUploadRequest request)
        {
            // SingleOrDefault throws if more than one pending upload has this id.
            var upload = queue.GetAllPendingUploads().SingleOrDefault(x => x.Id == request.Id);
            if (upload != null)
            {
                queue.Delete(upload.Id);
                // The workplace name and business day come from the upload object read before the
                // delete.
                audit.Register(Audit.Event(AuditEventType.GStock_ClearUpload, request)
                                    .Text(Res.Msg.MSG_GSTOCK_CLEAR_ONE, upload.WorkplaceName, upload.BusinessDay));
            }
            // The same response type as the bulk clear handler is returned here.
            return new ClearGStockPendingUploadsResponse();
        }
    }
}
