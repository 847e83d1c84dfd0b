/*
 * Handles a request to change a ticket line's quantity. It loads the ticket, the line, the sending
 * user and the POS, and checks menu rules before anything changes. It then applies the quantity by
 * one of two ticket methods, depending on whether the request marks the line as new or already
 * ordered. An audit event records the new quantity beside the line as it was before the change.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Ordering;
    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

    public class SetTicketLineQuantityHandler : AutoCommitMessageHandler<SetTicketLineQuantityRequest>
    {
        private readonly ITicketRepository repository;

        private readonly IAuditEventDAO auditory;

        /// <summary>
        /// Enforces quantity rules for menu headers and menu items; other line types are not
        /// checked here.
        /// </summary>
        private readonly IMenuQuantityValidator quantityValidator;

        private readonly IUserRepository userRepository;

        private readonly IPosRepository posRepository;
        
        public SetTicketLineQuantityHandler(
            ITicketRepository repository,
            IAuditEventDAO auditory,
            IMenuQuantityValidator quantityValidator,
            IUserRepository userRepository,
            IPosRepository posRepository)
        {
            this.repository = repository;
            this.quantityValidator = quantityValidator;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(SetTicketLineQuantityRequest request)
        {
            var ticket = this.repository.GetForModification(request.TicketId, request.Sender.PosId);
            var line = ticket.GetLineById(request.TicketLineId);

            // The sender must carry both a user id and a POS id, because .Value on an empty
            // nullable throws InvalidOperationException.
            var user = this.userRepository.FindById(request.Sender.UserId.Value);
            var pos = this.posRepository.FindById(request.Sender.PosId.Value);

            // Validation runs before any mutation, so a rejected quantity leaves the ticket
            // untouched.
            this.ValidateQuantity(request, ticket, line);

            // The line's text is captured before the change, so the audit shows the old quantity
            // next to the new one.
            var oldQuantity = Audit.String(line);
            // New lines take the plain setter; any other status goes through the ordered-line
            // setter, which also receives the flag for notifying kitchen printers.
            if (request.TicketLineStatus == TicketLineStatus.New)
            {
                ticket.SetQuantity(line, request.Quantity, pos, user);
            }
            else
            {
                ticket.SetQuantityOfOrderedLine(line, request.Quantity, pos, user, request.NotifyKitchenPrinters);
            }

            // For example, a quantity of -1 selects CardTransaction_Undo, and 0 or any positive
            // quantity selects Ticket_SetLineQuantity.
            var auditoryEventType = request.Quantity < 0
                ? AuditEventType.CardTransaction_Undo
                : AuditEventType.Ticket_SetLineQuantity;

            this.auditory.Register(
                Audit.Event(auditoryEventType, request, ticket.GlobalId)
                    .Text(Msg.MSG_TICKET_LINE_QUANTITY_CHANGED, Audit.String(ticket), request.Quantity, oldQuantity));

            return new SetTicketLineQuantityResponse();
        }

        /// <summary>
        /// A menu header is checked against the requested quantity alone. A menu item is checked
        /// within its owning line and product group, using both its current quantity and the
        /// requested one.
        /// </summary>
        private void ValidateQuantity(SetTicketLineQuantityRequest request, Ticket ticket, TicketLine line)
        {
            if (line.Type == SoldProductType.MenuHeader)
            {
                this.quantityValidator.AssertMenuHeaderQuantityIsValid(ticket, line, request.Quantity);
            }
            else if (line.Type == SoldProductType.MenuItem)
            {
                this.quantityValidator.AssertMenuItemQuantityIsValid(
                    ticket,
                    line.Owner,
                    line.Product.GroupName,
                    line.Quantity,
                    request.Quantity);
            }
        }
    }
}
