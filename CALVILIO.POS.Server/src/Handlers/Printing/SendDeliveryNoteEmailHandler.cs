/*
 * Renders a delivery note to PDF with a chosen template and emails it as an attachment from the
 * note's workplace account. The template and note are loaded by id, and the batch factory builds a
 * job for the "PDF" printer name with its preview type set to Pdf. The first preview's content is
 * attached as "<serial>.pdf". Success registers a DeliveryNote_SendMail audit event. Any exception
 * from rendering, sending or auditing is logged and its message returned in Result.Error rather
 * than thrown.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class SendDeliveryNoteEmailHandler : AutoCommitMessageHandler<SendDeliveryNoteEmailRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IDeliveryNoteRepository noteRepository;
        private readonly ILog log;
        private readonly IAuditEventDAO auditory;

        public SendDeliveryNoteEmailHandler(IPrintJobBatchFactory batchFactory, IPrintTemplateRepository templateRepository,
                                          IDeliveryNoteRepository noteRepository, ILog log, IAuditEventDAO auditory)
        {
            this.batchFactory = batchFactory;
            this.templateRepository = templateRepository;
            this.noteRepository = noteRepository;
            this.log = log;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SendDeliveryNoteEmailRequest message)
        {
            DocumentEmailOptionsDTO options = message.Options;
            var template = templateRepository.FindById(options.Template.Id);
            var note = noteRepository.FindById(options.DocumentId);
            // The batch is built outside the try, so errors from the lookups or from creating it
            // propagate instead of landing in Result.Error.
            var jobBatch = batchFactory.Create("PDF", template, note, null);
            // This must be set before GetPrintPreview, because the cast below expects a
            // PdfPrintPreview.
            jobBatch.PrintPreviewType = RdlPrintPreviewType.Pdf;

            Workplace workplace = note.Pos.Workplace;

            var response = new SendDeliveryNoteEmailResponse();

            try
            {
                // Only the first preview is attached. A preview of another type makes the cast
                // throw, and that error is reported through Result.Error.
                var preview = (PdfPrintPreview)jobBatch.GetPrintPreview()[0];

                // A note with serial number A-15, for example, is sent with the attachment name
                // "A-15.pdf".
                workplace.EmailAccount.Send(options.Email, options.Subject, options.Body, string.Format("{0}.pdf", note.SerialNumber),
                    preview.Content);

                // If auditing fails after a successful send, the response still reports an error
                // even though the mail went out.
                auditory.Register(Audit.Event(AuditEventType.DeliveryNote_SendMail, message, note.Ticket.GlobalId)
                                     .Text(Msg.MSG_DELIVERY_NOTE_SEND_EMAIL,
                                           note.SerialNumber, options.Email));
            }
            catch (System.Exception e)
            {
                log.Error("No se ha podido enviar el albarán {0} a {1}".F(note.SerialNumber, options.Email), e);
                response.Result.Error = e.Message;
            }
            return response;
        }
    }
}
