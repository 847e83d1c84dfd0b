/*
 * Prints several delivery notes in one batch, using one template on one printer. The notes are
 * loaded together by their ids, printed through a single print job batch and each marked printed.
 * One audit event then summarises the whole batch. It registers either a content-replacement event
 * or a plain print event, never both. It does not tell first prints apart from reprints, and the
 * event carries no ticket global id because it spans several notes.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {

    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintDeliveryNotesOnPrinterHandler : AutoCommitMessageHandler<PrintDeliveryNotesOnPrinterRequest> {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IPrintTemplateRepository templateRepository;

        public PrintDeliveryNotesOnPrinterHandler(IPrintJobBatchFactory batchFactory, IDeliveryNoteRepository deliveryNoteRepository, IAuditEventDAO auditory, IPrintTemplateRepository templateRepository) {
            this.batchFactory = batchFactory;
            this.auditory = auditory;
            this.templateRepository = templateRepository;
            this.deliveryNoteRepository = deliveryNoteRepository;
        }
        
        protected override AbstractMessage Process(PrintDeliveryNotesOnPrinterRequest request) {

            var template = this.templateRepository.FindById(request.TemplateId);
            var notes = this.deliveryNoteRepository.FindByIds(request.DeliveryNoteIds);

            batchFactory.Create(request.Printer, template, notes, request.ContentReplacement).Print();

            // Notes are marked only after Print() returns for the whole batch. If printing throws,
            // no note in the request is marked.
            notes.Each(x => x.Printed());
            if (!string.IsNullOrEmpty(request.ContentReplacement)) {
                // The message lists every note's Audit.String joined with ", ". For notes A and B
                // it contains "A, B". The replacement text goes into the details.
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_ReplaceContentOnPrint, request)
                    .Text(Msg.MSG_DELIVERY_NOTES_CONTENT_REPLACED_ON_PRINT, string.Join(", ", notes.Select(Audit.String)))
                    .Details(request.ContentReplacement));

            } else {
                this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DeliveryNote_Print, request)
                    .Text(Msg.MSG_DELIVERY_NOTES_PRINTED, string.Join(", ", notes.Select(Audit.String))));
            }


            return new PrintDeliveryNoteOnPrinterResponse();
        }
    }
}
