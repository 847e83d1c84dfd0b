/*
 * Prints one or more tickets for the requesting point of sale and audits each print. The POS is
 * loaded once, then every id in TicketIds is fetched for modification for that POS. A frozen
 * ticket throws FrozenTicketException and an empty one is skipped without error. Any other ticket
 * is printed through the batch factory and audited as a print or reprint based on its print count.
 * Tickets are handled in order, so an exception on one leaves the earlier tickets of the same
 * request already printed.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class PrintTicketHandler : AutoCommitMessageHandler<PrintTicketRequest>
    {
        private readonly IPrintJobBatchFactory batchFactory;
        private readonly ITicketRepository ticketRepository;
        private readonly IPosRepository posRepository;
        private readonly IAuditEventDAO auditory;

        public PrintTicketHandler(
            IPrintJobBatchFactory batchFactory,
            ITicketRepository ticketRepository,
            IPosRepository posRepository,
            IAuditEventDAO auditory)
            : base()
        {
            this.batchFactory = batchFactory;
            this.ticketRepository = ticketRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(PrintTicketRequest message)
        {
            // The request must carry a sender PosId; the same id also scopes each ticket lookup
            // below.
            var pos = posRepository.FindById(message.Sender.PosId.Value);

            // A return inside this lambda skips only the current ticket, and the loop moves on to
            // the next id.
            message.TicketIds.Each(id =>
            {
                var ticket = ticketRepository.GetForModification(id, message.Sender.PosId);
                // The frozen check runs before the empty check, so a frozen ticket throws even
                // when it is empty.
                if (ticket.IsFrozen)
                    throw new FrozenTicketException(ticket.Id);

                //Si el ticket está vacío, no se imprimirá
                if (ticket.IsEmpty)
                    return;

                //Imprime el ticket, con certificación y sin copiarlo (ahora el impreso es el del ticket)
                    batchFactory.Create(pos, ticket, true, true).Print();

                //Generar auditoria 
                if (ticket.PrintCount > 1)
                {
                    // This branch runs when PrintCount, read after printing, is 2 or more; a count
                    // of 1 falls through to Ticket_Print below.
                    auditory.Register(Audit.Event(AuditEventType.Ticket_Reprint, message, ticket.GlobalId)
                                        .Text(Msg.MSG_TICKET_REPRINTED, Audit.String(ticket)));
                }
                else
                {
                    auditory.Register(Audit.Event(AuditEventType.Ticket_Print, message, ticket.GlobalId)
                                        .Text(Msg.MSG_TICKET_PRINTED, Audit.String(ticket)));
                }
            });

            return new PrintTicketResponse();
        }
    }
}
