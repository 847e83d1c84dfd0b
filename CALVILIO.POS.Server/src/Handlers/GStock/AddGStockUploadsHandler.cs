/*
 * Queues an upload for every close-out of a GStock-enabled workplace in a date range, and records
 * one audit event for the request. Process first loads all POS groups. It asks the close-out
 * repository for close-outs between the From and To dates, limited to those group ids, and keeps
 * only those whose workplace has EnableGStock. Each match is enqueued as a workplace id plus
 * business day. The audit text gives the requested range and how many entries were queued.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.GStock.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.GStock;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.GStock
{
    public class AddGStockUploadsHandler : AutoCommitMessageHandler<AddGStockUploadsRequest>
    {
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IPosGroupRepository posGroupRepository;
        private readonly IGStockUploadQueue queue;
        private readonly IAuditEventDAO audit;

        public AddGStockUploadsHandler(ISystemCloseOutRepository closeOutRepository, IGStockUploadQueue queue, IAuditEventDAO audit, IPosGroupRepository posGroupRepository)
        {
            this.closeOutRepository = closeOutRepository;
            this.queue = queue;
            this.audit = audit;
            this.posGroupRepository = posGroupRepository;
        }

        protected override AbstractMessage Process(AddGStockUploadsRequest request)
        {
            var posGroups = posGroupRepository.FindAll();
            // Only the date parts are passed, so a From of 10:30 on the 3rd and a To of 08:00 on
            // the 5th both become midnight of those days. Whether the 5th itself is included
            // depends on GetBetween.
            var closeOuts = closeOutRepository
                .GetBetween(request.From.Date, request.To.Date, posGroups.Select(x => x.Id).ToArray())
                .Where(x => x.Workplace.EnableGStock)
                .ToArray();
            foreach (var closeOut in closeOuts)
            {
                // One queue entry is made per close-out, and nothing here checks whether that
                // workplace and day are already queued.
                queue.Enqueue(closeOut.Workplace.Id, closeOut.BusinessDay);
            }
            // closeOuts.Length is the number enqueued. The event is registered even when it is
            // zero.
            audit.Register(Audit.Event(AuditEventType.GStock_AddToUpload, request)
                                .Text(Res.Msg.MSG_GSTOCK_ADD_TO_UPLOAD, request.From, request.To, closeOuts.Length));
            return new AddGStockUploadsResponse();
        }
    }
}
