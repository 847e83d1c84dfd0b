/*
 * Handles a request to print one delivery note. It loads the print template and the note by their
 * ids, sends both through a print job batch to the requested printer, marks the note printed and
 * registers audit events. An optional content replacement is passed to the batch, and when it is
 * present it is also recorded as an extra audit event. Either a print event or a reprint event is
 * always registered, chosen by the note's PrintCount.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintDeliveryNoteOnPrinterHandler : AutoCommitMessageHandler<PrintDeliveryNoteOnPrinterRequest> {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPrintTemplateRepository templateRepository;

        public PrintDeliveryNoteOnPrinterHandler(IPrintJobBatchFactory batchFactory, IDeliveryNoteRepository deliveryNoteRepository, IAuditEventDAO auditory, IPrintTemplateRepository templateRepository) {
            this.batchFactory = batchFactory;
            this.auditory = auditory;
            this.templateRepository = templateRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
        }
        
        protected override AbstractMessage Process(PrintDeliveryNoteOnPrinterRequest request) {

            var template = this.templateRepository.FindById(request.TemplateId);
            var note = this.deliveryNoteRepository.FindById(request.DeliveryNoteId);

            // The replacement is forwarded even when it is null or empty. Only the audit step
            // below tests it. If Print() throws, nothing after this line runs, so the note is not
            // marked and no event is registered.
            this.batchFactory.Create(request.Printer, template, note, request.ContentReplacement).Print();

            // This runs before the audit checks, so the PrintCount tested below is read after the
            // note has been marked printed for this request.
            note.Printed();
            if (!string.IsNullOrEmpty(request.ContentReplacement)) {
                // This event is added on top of the print or reprint event, not in place of it. It
                // carries the replacement text as its details.
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_ReplaceContentOnPrint, request, note.TicketGlobalId)
                    .Text(Msg.MSG_DELIVERY_NOTE_CONTENT_REPLACED_ON_PRINT, Audit.String(note))
                    .Details(request.ContentReplacement));
            }

            // A count of 1 is logged as a first print. Any higher count, such as 2, is logged as a
            // reprint. Exactly one of these two events is registered for each request.
            if (note.PrintCount > 1) {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_Reprint, request, note.TicketGlobalId)
                    .Text(Msg.MSG_DELIVERY_NOTE_REPRINTED, Audit.String(note)));
            }
            else {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_Print, request, note.TicketGlobalId)
                    .Text(Msg.MSG_DELIVERY_NOTE_PRINTED, Audit.String(note)));
            }

            return new PrintDeliveryNoteOnPrinterResponse();
        }
    }
}
