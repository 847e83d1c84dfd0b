/*
 * Sets or clears the number of table companions through a delivery note. Process loads the note,
 * picks the point of sale to act for, and passes the note's ticket id, the count and the sender's
 * user to the table companions service. The value is therefore applied to the ticket behind the
 * note, not to the note itself. An audit entry is then written under the ticket's global id.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class SetDeliveryNoteTableCompanionsHandler : AutoCommitMessageHandler<SetDeliveryNoteTableCompanionsRequest>
    {
        private readonly IDeliveryNoteRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ITableCompanionsService tableCompanionsService;

        public SetDeliveryNoteTableCompanionsHandler(IAuditEventDAO auditory, ITableCompanionsService tableCompanionsService, IDeliveryNoteRepository repository)
        {
            this.tableCompanionsService = tableCompanionsService;
            this.repository = repository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetDeliveryNoteTableCompanionsRequest message)
        {
            var deliveryNote = this.repository.FindById(message.DeliveryNoteId);
            // A sender without a PosId acts on behalf of the point of sale that owns the delivery
            // note. UserId has no such fallback and must be present.
            var posId = message.Sender.PosId ?? deliveryNote.Pos.Id;
            this.tableCompanionsService.SetTableCompanions(deliveryNote.TicketId, message.TableCompanions, posId, message.Sender.UserId.Value);
            AuditOperation(this.auditory, message, message.TableCompanions, deliveryNote);
            return new SetDeliveryNoteTableCompanionsResponse();
        }

        /// <summary>
        /// Only a positive count is logged as assigned. Null, 0 or a negative count all use the
        /// removed text with that value passed as the argument; for example, 0 logs removed with 0,
        /// and 3 logs assigned with 3.
        /// </summary>
        private static void AuditOperation(IAuditEventDAO auditory, AbstractMessage message, int? tableCompanions, DeliveryNote note)
        {
            if (tableCompanions.HasValue && tableCompanions > 0)
                auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message, 
                            note.TicketGlobalId).
                            Text(Res.Msg.MSG_DELIVERY_NOTE_TABLE_COMPANIONS_ASSIGNED, 
                            Audit.String(note), tableCompanions));
            
            else auditory.Register(Audit.Event(AuditEventType.Ticket_SetTableCompanions, message, 
                            note.TicketGlobalId).
                            Text(Res.Msg.MSG_DELIVERY_NOTE_TABLE_COMPANIONS_REMOVED, 
                            Audit.String(note), tableCompanions));
        }
    }
}
