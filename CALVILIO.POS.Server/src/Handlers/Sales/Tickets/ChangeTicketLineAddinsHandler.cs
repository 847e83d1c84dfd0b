/*
 * Replaces the add-ins on one line of a ticket and audits the change. The ticket is loaded for
 * modification with the sender's POS id, and the line is found by its id. The requested add-in
 * DTOs are mapped to sold products before the ticket applies them.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public class ChangeTicketLineAddinsHandler
        : AutoCommitMessageHandler<ChangeTicketLineAddinsRequest>
    {
        private readonly ITicketRepository repository;
        private readonly IAuditEventDAO audit;
        private readonly IMapper<SoldProductDTO, SoldProduct> soldProductMapper;

        public ChangeTicketLineAddinsHandler(ITicketRepository repository, IAuditEventDAO audit, IMapper<SoldProductDTO, SoldProduct> soldProductMapper)
        {
            this.repository = repository;
            this.audit = audit;
            this.soldProductMapper = soldProductMapper;
        }

        protected override AbstractMessage Process(ChangeTicketLineAddinsRequest request)
        {
            // PosId is passed as received, without Value, so a sender lacking a POS id does not
            // throw at this point.
            var ticket = this.repository.GetForModification(request.TicketId, request.Sender.PosId);

            var existing = ticket.GetLineById(request.TicketLineId);

            ticket.ChangeAddins(existing, request.Addins.Select(soldProductMapper.Map).ToArray());

            // Built after ChangeAddins, so the joined list reads the line's add-ins as they stand
            // at that point, separated by commas and shown by sale format name. A line with no
            // add-ins yields an empty string.
            this.audit.Register(Services.Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_ChangeAddins, request, ticket.GlobalId)
                .Text(Res.Msg.MSG_ADDINS_CHANGED,
                    Audit.String(ticket),
                    existing.Product.SaleFormatName,
                    string.Join(", ", existing.Addins.Select(x => x.SaleFormatName).ToArray())
                )
            );

            return new ChangeTicketLineAddinsResponse();
        }
    }
}
