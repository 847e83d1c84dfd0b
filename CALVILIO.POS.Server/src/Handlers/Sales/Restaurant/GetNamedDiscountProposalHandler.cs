/*
 * Works out how much a named discount would take off a ticket or one of its lines, so the amount
 * can be shown as a proposal. Handle mutes domain events, opens its own transaction, loads the
 * ticket through GetForReadOnly, sets the discount on it and reads back the resulting cash amount.
 * Ticket discounts get a fixed localized description; line discounts are described by FormatLine.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetNamedDiscountProposalHandler : AbstractMessageHandler<GetNamedDiscountProposalRequest>
	{
		private readonly ITicketRepository ticketRepository;
		private readonly INamedDiscountRepository namedDiscountRepository;

		public GetNamedDiscountProposalHandler(ITicketRepository ticketRepository, INamedDiscountRepository namedDiscountRepository)
		{
			this.ticketRepository = ticketRepository;
			this.namedDiscountRepository = namedDiscountRepository;
		}

		public override Bus.Common.Messages.AbstractMessage Handle(GetNamedDiscountProposalRequest message)
		{
			// Domain events stay muted for the whole calculation; both the mute scope and the
			// transaction end when these using blocks are left, on return or on exception.
			using (DomainEvents.Mute())
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var namedBD = namedDiscountRepository.FindById(message.DiscountId);
				// Precondition: a line id is required unless the discount type is Ticket, so a
				// missing LineId fails here, before the ticket is loaded, rather than at
				// LineId.Value further down.
				Check.Ensure(namedBD.Type == NamedDiscountType.Ticket || message.LineId.HasValue, "Si el descuento es en línea deber pasarse lineId");
				var ticket = ticketRepository.GetForReadOnly(message.TicketId);
				if (namedBD.Type == NamedDiscountType.Ticket)
				{
					// The discount is set on the whole ticket with the sender's user id, which
					// must have a value. Cash mode then reports ticket.CashDiscount, and any other
					// mode reports DiscountPercentageInCash.
					ticket.SetNamedDiscount(namedBD, message.Sender.UserId.Value, null);
					return new GetNamedDiscountProposalResponse()
					{
						Proposal = new NamedDiscountProposalDTO()
						{
							DiscountName = namedBD.Name,
							DiscountDescription = Localize.Text(Res.Msg.MSG_NAMED_TICKET_DISCOUNT),
							CashDiscount = namedBD.Mode == DiscountMode.Cash ? ticket.CashDiscount : ticket.DiscountPercentageInCash
						}
					};
				}
				else
				{
					var ticketLine = ticket.GetLineById(message.LineId.Value);
					// Only a Line-type discount is set on the line; for any other non-ticket type,
					// the line's current CashDiscount or DiscountPercentageInCash is reported
					// without any change.
					if (namedBD.Type == NamedDiscountType.Line)
						ticket.SetNamedDiscount(ticketLine, namedBD, message.Sender.UserId.Value, null);
					var dto = new NamedDiscountProposalDTO
					{
						DiscountName = namedBD.Name,
						DiscountDescription = FormatLine(ticketLine),
						CashDiscount = namedBD.Mode == DiscountMode.Cash ? ticketLine.CashDiscount : ticketLine.DiscountPercentageInCash
					};
					// Rollback discards the discount set on the line. This branch calls it
					// explicitly before returning, while the ticket branch returns without calling
					// Rollback.
					tx.Rollback();
					return new GetNamedDiscountProposalResponse() { Proposal = dto };
				}
			}
		}

		private string FormatLine(Domain.Ordering.TicketLine ticketLine)
		{
			// Quantity is printed with up to three decimals and no trailing zeros, followed by the
			// product's sale format name and each addin on its own tab-indented line with the
			// localized addin prefix. For example, 2.5 with one addin gives "2.5 x Name\n\t
			// <prefix> Addin". With no addins the text ends in "\n\t ".
			return $"{ticketLine.Quantity:0.###} x {ticketLine.Product.SaleFormatName}\n\t {string.Join("\n\t", ticketLine.Addins.Select(a => Localize.Text(Res.Msg.MSG_WITH_ADDIN) + " " + a.SaleFormatName))}";
		}
	}
}
