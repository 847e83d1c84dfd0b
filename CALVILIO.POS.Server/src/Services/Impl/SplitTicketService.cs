/*
 * Splits a ticket line by line according to a closing quantity that the client sends for each
 * line. Each method that changes a ticket first checks that the closing quantities cover exactly
 * the ticket's line ids. Both move methods then rewrite the given ticket in place, with domain
 * events muted, and raise a single TicketContentChangedEvent at the end. MoveLinesToPending leaves
 * each line with the part not being closed, and MoveLinesToClosing leaves it with the part being
 * closed. The CreateDivision overloads build the starting TicketDivision and attach the menu
 * configurations that the ticket's menu lines need.
 */
using System.Data;
using CALVILIO.POS.Bus.Sales;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Services.Impl;

public class SplitTicketService : ISplitTicketService
{
	private readonly IProductRepository productRepository;

	private readonly IMapper<Menu, MenuConfigurationDTO> menuConfigurationMapper;

	private readonly IMapper<Ticket, TicketDTO> ticketMapper;

	private readonly ITicketRepository ticketRepository;

	public SplitTicketService(IProductRepository productRepository,
							  IMapper<Menu, MenuConfigurationDTO> menuConfigurationMapper,
							  IMapper<Ticket, TicketDTO> ticketMapper,
							  ITicketRepository ticketRepository)
	{
		this.productRepository = productRepository;
		this.menuConfigurationMapper = menuConfigurationMapper;
		this.ticketMapper = ticketMapper;
		this.ticketRepository = ticketRepository;
	}

	/// <summary>
	/// Returns true only when every line's closing quantity equals its full quantity; the sync
	/// check guarantees an entry for each line id, so the lookup cannot miss.
	/// </summary>
	public bool IsClosingTheWholeTicket(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities)
	{
		AssertAreSynchronized(originalTicket, closingQuantities);

		var quantityByLineId = closingQuantities.ToDictionary(x => x.TicketLineId, x => x.Quantity);
		return originalTicket.Lines.All(line => line.Quantity == quantityByLineId[line.Id]);
	}

	public void MoveLinesToPending(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities)
	{
		AssertAreSynchronized(originalTicket, closingQuantities);
		var quantitiesPerLine = closingQuantities.ToDictionary(q => q.TicketLineId, q => q.Quantity);

		// Lines are edited one by one while events are muted, so listeners see only the single
		// change event raised after the block.
		using (DomainEvents.Mute())
		{
			originalTicket.ResetAllAppliedOffers();

			foreach (var line in originalTicket.Lines.Where(x => !x.IsCancelled))
			{
				if (originalTicket.LinesIncludingCancelled.Contains(line))
				{
					// The per-unit discount is rounded to two decimals and the remainder stays
					// here, so rounding lands on the pending side: a discount of 10 over quantity
					// 3 gives 3.33 per unit, and closing 1 leaves 10 - 3.33 = 6.67.
					var cashDiscountPerOne = CALVILIO.POS.Common.Ordering.Math.Div(line.CashDiscount, line.Quantity, 2);
					var cashDiscountToSubstract = line.CashDiscount - CALVILIO.POS.Common.Ordering.Math.Mult(quantitiesPerLine[line.Id], cashDiscountPerOne, 2);
					originalTicket.SetCashDiscount(line, cashDiscountToSubstract, line.CashDiscountUserId ?? line.UserId);
					// line.Quantity still holds the original value here, so the pending quantity
					// is the original minus the closing quantity.
					originalTicket.SetQuantityAfterDivision(line, line.Quantity - quantitiesPerLine[line.Id]);
				}
			}

			var cancelledLinesToRemoveArray = GetCancelledLinesToRemoveFromOriginalTicket(originalTicket, closingQuantities);

			originalTicket.PurgeCancelledLines(cancelledLinesToRemoveArray);
		}

		DomainEvents.Raise(new TicketContentChangedEvent(originalTicket, false));
	}

	/// <summary>
	/// Purges every cancelled line except those whose Owner is a non-cancelled line with a closing
	/// quantity of zero. Such an owner stays wholly on the pending side, so its cancelled lines
	/// stay with it; the quantity lookup runs only for owners that are not cancelled.
	/// </summary>
	private static TicketLine[] GetCancelledLinesToRemoveFromOriginalTicket(Ticket originalTicket,
																			IEnumerable<ClosingQuantityDTO> closingQuantities)
	{
		var quantitiesPerLine = closingQuantities.ToDictionary(q => q.TicketLineId, q => q.Quantity);

		var cancelledSplittedLines = originalTicket.LinesIncludingCancelled
												   .Where(x => x.Owner != null && !x.Owner.IsCancelled && quantitiesPerLine[x.Owner.Id] == decimal.Zero)
												   .ToArray();

		var cancelledLinesToRemoveArray = originalTicket.LinesIncludingCancelled
														.Where(x => x.IsCancelled)
														.Except(cancelledSplittedLines)
														.ToArray();
		return cancelledLinesToRemoveArray;
	}

	public void MoveLinesToClosing(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities)
	{
		AssertAreSynchronized(originalTicket, closingQuantities);

		var quantitiesPerLine = closingQuantities.ToDictionary(q => q.TicketLineId, q => q.Quantity);

		using (DomainEvents.Mute())
		{
			originalTicket.ResetAllAppliedOffers();

			foreach (var line in originalTicket.Lines.Where(x => !x.IsCancelled))
			{
				// This uses the same two-decimal per-unit discount as the pending side, but here
				// the line keeps the closing quantity times it: 10 over 3 gives 3.33, and closing
				// 2 keeps 6.66, which adds back to 10 with the pending side's 3.34.
				var cashDiscountPerOne = CALVILIO.POS.Common.Ordering.Math.Div(line.CashDiscount, line.Quantity, 2);

				if (originalTicket.LinesIncludingCancelled.Contains(line))
				{
					originalTicket.SetCashDiscount(line, CALVILIO.POS.Common.Ordering.Math.Mult(quantitiesPerLine[line.Id], cashDiscountPerOne, 2), line.CashDiscountUserId ?? line.UserId);
					originalTicket.SetQuantityAfterDivision(line, quantitiesPerLine[line.Id]);
				}
			}

			// After rescaling, lines whose Owner is no longer among LinesIncludingCancelled are
			// collected and purged.
			var cancelledSplittedLines = originalTicket.LinesIncludingCancelled
													   .Where(x => x.Owner != null && !originalTicket.LinesIncludingCancelled.Contains(x.Owner))
													   .ToList();

			originalTicket.PurgeCancelledLines(originalTicket.LinesIncludingCancelled.Intersect(cancelledSplittedLines).ToArray());
		}

		DomainEvents.Raise(new TicketContentChangedEvent(originalTicket, true));
	}

	public TicketDivision CreateDivision(TicketDTO ticket)
	{
		// A fresh division starts with every line at closing quantity zero; only the left side
		// gets the ticket's table companions, and the right gets null.
		var closingQuantities = ticket.Lines.Select(x => new ClosingQuantityDTO { TicketLineId = x.Id, Quantity = decimal.Zero }).ToArray();

		return new TicketDivision(ticket, CreateMenuConfigurationsFrom(ticket), closingQuantities, ticket.TableCompanions, null);
	}

	public TicketDivision CreateDivision(TicketDivisionDTO division)
	{
		// The ticket is reloaded from the repository and checked against the client's closing
		// quantities, so a ticket changed during the split throws TicketSynchronizationException.
		var originalTicket = ticketRepository.GetForReadOnly(division.OriginalTicketId);
		AssertAreSynchronized(originalTicket, division.ClosingQuantities);

		var ticketDto = ticketMapper.Map(originalTicket);
		return new TicketDivision(ticketDto, CreateMenuConfigurationsFrom(ticketDto), division.ClosingQuantities, division.Left.TableCompanions, division.Right.TableCompanions);
	}

	private MenuConfigurationDTO[] CreateMenuConfigurationsFrom(TicketDTO ticket)
	{
		// Each distinct sale format on the menu-header lines is matched to the saleable menu with
		// an equal MenuSaleFormatId; SingleOrDefault throws if more than one menu matches.
		var allMenus = productRepository.FindSaleableMenus().Select(x => menuConfigurationMapper.Map(x)).ToArray();

		var saleFormatNames = ticket.Lines
									.Where(x => x.Type == SoldProductType.MenuHeader)
									.Select(x => new { x.Product.SaleFormatId, x.Product.SaleFormatName })
									.Distinct()
									.Select(l => new
												 {
													 Configuration = allMenus.SingleOrDefault(x => x.MenuSaleFormatId == l.SaleFormatId),
													 l.SaleFormatName
												 })
									.ToArray();

		// Unmatched formats are gathered so that one DomainException names them all, joined with
		// commas.
		var notExistingSaleFormatNames = saleFormatNames.Where(x => x.Configuration == null).Select(x => x.SaleFormatName).ToArray();
		if (notExistingSaleFormatNames.Any())
			throw new DomainException(Localize.Text(Res.Msg.MSG_FOLLOWING_PRODUCTS_NOT_EXIST, string.Join(", ", notExistingSaleFormatNames)));

		return saleFormatNames.Select(x => x.Configuration).ToArray();
	}

	/// <summary>
	/// Both id lists are sorted and compared position by position, so order does not matter, but a
	/// different count or any differing id throws the same exception.
	/// </summary>
	private static void AssertAreSynchronized(Ticket originalTicket, IEnumerable<ClosingQuantityDTO> closingQuantities)
	{
		var linesIdFromTicket = originalTicket.Lines.Select(l => l.Id).OrderBy(x => x).ToArray();
		var linesIdFromClosingQuantities = closingQuantities.Select(c => c.TicketLineId).OrderBy(x => x).ToArray();

		var exception = new TicketSynchronizationException(originalTicket.Id, Localize.Text(Res.Msg.MSG_TICKET_HAS_BEEN_MODIFIED_WHEN_IT_WAS_BEING_SPLLITED));

		if (linesIdFromTicket.Count() != linesIdFromClosingQuantities.Count())
			throw exception;

		for (var i = 0; i < linesIdFromTicket.Length; i++)
		{
			if (linesIdFromTicket[i] != linesIdFromClosingQuantities[i])
				throw exception;
		}
	}
}
