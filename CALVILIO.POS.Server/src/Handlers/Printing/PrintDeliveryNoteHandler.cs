/*
 * Prints a delivery note on the requesting terminal and audits it as either a first print or a
 * reprint. The terminal and the note are loaded, and a print job batch for them is printed. The
 * note is then marked printed. Its print count afterwards decides which audit event and message
 * are registered against the note's ticket global id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;
using static CALVILIO.POS.Server.Services.Audit;
using static CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class PrintDeliveryNoteHandler : AutoCommitMessageHandler<PrintDeliveryNoteRequest>
    {
        readonly IPrintJobBatchFactory batchFactory;
        readonly IDeliveryNoteRepository noteRepository;
        readonly IPosRepository posRepository;
        readonly IAuditEventDAO auditory;

        public PrintDeliveryNoteHandler(
            IPrintJobBatchFactory batchFactory, 
            IDeliveryNoteRepository noteRepository, 
            IPosRepository posRepository, 
            IAuditEventDAO auditory)
        {
            this.batchFactory = batchFactory;
            this.noteRepository = noteRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintDeliveryNoteRequest message)
        {
            var terminal = posRepository.FindById(message.Sender.PosId.Value);
            var deliveryNote = noteRepository.FindById(message.DeliveryNoteId);

            var batch = batchFactory.Create(terminal, deliveryNote);

            // Printing happens before Printed is called, so a print that throws leaves the note
            // unmarked and unaudited.
            batch.Print();

            deliveryNote.Printed();

            // The count is read after Printed, so it includes whatever that call recorded. A count
            // of 1 logs DeliveryNote_Print; a count of 2 or more logs DeliveryNote_Reprint.
            if (deliveryNote.PrintCount > 1)
            {
                auditory.Register(Event(DeliveryNote_Reprint, message, deliveryNote.TicketGlobalId).Text(MSG_DELIVERY_NOTE_REPRINTED, String(deliveryNote)));
            }
            else
            { 
                auditory.Register(Event(DeliveryNote_Print, message, deliveryNote.TicketGlobalId).Text(MSG_DELIVERY_NOTE_PRINTED, String(deliveryNote)));                
            }

            return new PrintDeliveryNoteResponse();
        }
    }
}
