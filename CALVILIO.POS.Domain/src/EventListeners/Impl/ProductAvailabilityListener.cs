/*
 * Keeps product availability in step with ticket changes. Each product and add-in on an affected
 * line is consumed when sold and given back, as a negative quantity, when lines are cancelled or
 * removed or when their ticket or sales order goes away. Each quantity is scaled by the product's
 * sale format ratio. Closing the system day clears all limits.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
	public class ProductAvailabilityListener :
		IDomainEventListener<TicketLineAddedEvent>,
		IDomainEventListener<TicketLinesCancelledEvent>,
		IDomainEventListener<TicketCancelledEvent>,
		IDomainEventListener<TicketLinesRemovedEvent>,
		IDomainEventListener<TicketLineQuantityChangedEvent>,
		IDomainEventListener<SystemDayClosedEvent>,
		IDomainEventListener<SalesOrderDeletedEvent>,
		IDomainEventListener<TicketLineAddinsChangedEvent>
	{
		private readonly IProductAvailabilityService productAvailabilityService;

		public ProductAvailabilityListener(IProductAvailabilityService productAvailabilityService)
		{
			this.productAvailabilityService = productAvailabilityService;
		}

		public void Notify(TicketLineAddedEvent args)
		{
			// Lines brought in from another ticket consume nothing here.
			if (args.IsLineFromOtherTicket)
			{
				return;
			}

			// Only the added quantity is consumed, so adding to an existing line counts just the
			// increase.
			Consume(GetSoldProductsFrom(args.TicketLine), args.AddedQuantity);
		}

		public void Notify(TicketCancelledEvent args)
		{
			// Cancellations that come from a sales order give nothing back here.
			if (args.Source == Documents.CancellationSource.SalesOrder)
			{
				return;
			}

			args.Ticket.Lines.Each(l => Consume(GetSoldProductsFrom(l), -l.Quantity));
		}

		public void Notify(TicketLinesCancelledEvent args)
		{
			args.CancelledLines.Each(l => Consume(GetSoldProductsFrom(l), -l.Quantity));
		}

		public void Notify(TicketLinesRemovedEvent args)
		{
			args.RemovedLines.Each(l => Consume(GetSoldProductsFrom(l), -l.Quantity));
		}

		public void Notify(SystemDayClosedEvent args)
		{
			productAvailabilityService.ClearLimits();
		}

		public void Notify(TicketLineQuantityChangedEvent args)
		{
			// Only the difference is applied. Example: going from 2 to 5 consumes 3, and going
			// from 5 to 2 gives 3 back.
			Consume(GetSoldProductsFrom(args.Line), args.Line.Quantity - args.OriginalQuantity);
		}

		public void Notify(SalesOrderDeletedEvent args)
		{
			args.SalesOrder.Ticket.Lines.Each(l => Consume(GetSoldProductsFrom(l), -l.Quantity));
		}

		public void Notify(TicketLineAddinsChangedEvent args)
		{
			// The old add-ins are given back and the new ones consumed for the whole line
			// quantity, so an add-in in both sets nets to zero. Example: with a quantity of 3, a
			// kept add-in gets −3 then +3.
			Consume(args.OriginalAddins, -args.Line.Quantity);
			Consume(args.NewAddins, args.Line.Quantity);
		}

		private IEnumerable<SoldProduct> GetSoldProductsFrom(TicketLine line)
		{
			// The line's main product followed by its add-ins.
			return line.Product.AsList().Concat(line.Addins);
		}

		private void Consume(IEnumerable<SoldProduct> products, decimal quantity)
		{
			// Example: a sale format ratio of 0.5 and a quantity of 4 consume 2 units.
			products.Each(product => productAvailabilityService.Consume(product.SaleFormatId, quantity * product.SaleFormatRatio));
		}
	}
}
