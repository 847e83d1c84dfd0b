/*
 * Renders a purchase invoice supplied in the request as a PDF; the invoice itself is not loaded
 * from storage. The delivery notes it references are reloaded by id and mapped to editing DTOs for
 * the sender. They are then passed with the invoice to
 * WarehouseDocumentReport.FromPurchaseInvoice, and the resulting report is exported by a builder
 * that uses the localizer's Localize method.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class GetPurchaseInvoiceAsPdfHandler : AutoCommitMessageHandler<GetPurchaseInvoiceAsPdfRequest>
    {
        private readonly IReportLocalizer localizer;
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IIncomingDeliveryNoteForEditionMapper noteMapper;

        public GetPurchaseInvoiceAsPdfHandler(IReportLocalizer localizer,
            IIncomingDeliveryNoteRepository noteRepository,
            IIncomingDeliveryNoteForEditionMapper noteMapper)
        {
            this.localizer = localizer;
            this.noteRepository = noteRepository;
            this.noteMapper = noteMapper;
        }

        protected override AbstractMessage Process(GetPurchaseInvoiceAsPdfRequest request)
        {
            // Only the Ids of the request's delivery notes are used; their contents come from the
            // repository. ToArray forces all mapping to finish before the report is built.
            var notes = noteRepository.FindByIds(request.PurchaseInvoice.DeliveryNotes.Select(x => x.Id).ToArray())
                .Select(x => noteMapper.Map(x, request.Sender.UserId!.Value)).ToArray();
            // The report is exported with ReportFileType.PDF, and the output goes straight into
            // the response's Pdf property.
            return new GetPurchaseInvoiceAsPdfResponse
            {
                Pdf = new WarehouseDocumentReportBuilder(localizer.Localize).ExportTo(ReportFileType.PDF, WarehouseDocumentReport.FromPurchaseInvoice(request.PurchaseInvoice, notes))
            };
        }
    }
}
