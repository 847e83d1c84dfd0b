/*
 * Recomputes the offers applied to a ticket whenever a domain event changes its lines, prices,
 * customer or offer set. Every handler ends in ApplyOffers, which clears the applied offers and,
 * if asked, merges a just-added line into the previous one. It then saves the ticket unless its
 * content is ephemeral, and gathers three offer groups: the ticket's own offers, the customer's
 * offers and the automatic offers for the opener POS over the lines' creation dates. It applies
 * them in that order and publishes the lines the offers split in an OffersAppliedEvent.
 * Customer-change and ticket-join handlers first rewrite line and add-in prices, so the offers see
 * the final prices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
	public class OfferListener : IDomainEventListener<TicketLineAddedEvent>, IDomainEventListener<TicketContentChangedEvent>,
		IDomainEventListener<TicketLineQuantityChangedEvent>, IDomainEventListener<TicketLinesCancelledEvent>, 
		IDomainEventListener<TicketLinesRemovedEvent>, IDomainEventListener<TicketLineDiscountChangedEvent>, 
		IDomainEventListener<TicketLinePriceChangedEvent>, IDomainEventListener<TicketPriceListChangedEvent>, 
		IDomainEventListener<TicketsJointEvent>, IDomainEventListener<TicketCustomerChangedEvent>,
		IDomainEventListener<TicketOffersChangedEvent>, IDomainEventListener<InvoiceReopenedEvent>, 
		IDomainEventListener<TicketLineAddinsChangedEvent>, IDomainEventListener<MenuCompletedEvent>
	{
		/// <summary>
		/// Supplies the automatic offers and each customer's count of applications for the current
		/// day.
		/// </summary>
		private readonly IOfferRepository offerRepository;
		private readonly ICustomerRepository customerRepository;
		private readonly ICustomerSpecialPriceRepository specialPriceRepository;
		private readonly IPriceListRepository priceListRepository;

		public OfferListener(IOfferRepository offerRepository, ICustomerRepository customerRepository, ICustomerSpecialPriceRepository specialPriceRepository, IPriceListRepository priceListRepository)
		{
			this.offerRepository = offerRepository;
			this.customerRepository = customerRepository;
			this.specialPriceRepository = specialPriceRepository;
			this.priceListRepository = priceListRepository;
		}

		public void Notify(TicketLineAddedEvent args)
		{
			// Only a newly created line with compacting requested is handed on for merging;
			// otherwise Empty is passed and no line is compacted.
			Maybe<TicketLine> lineToCompact = args.CompactLines && args.IsNewLine ? (Maybe<TicketLine>)args.TicketLine : Maybe<TicketLine>.Empty;
			// Lines brought in from another ticket trigger no offer recalculation here.
			if (!args.IsLineFromOtherTicket)
			{
				ApplyOffers(args.Profile, args.Ticket, lineToCompact);
			}
		}

		public void Notify(TicketContentChangedEvent args)
		{
			// The ephemeral flag is passed on so that ApplyOffers skips saving the ticket.
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty, false, args.IsEphemeralContent);
		}

		public void Notify(TicketLineAddinsChangedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketLineQuantityChangedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketLinesRemovedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketLineDiscountChangedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketLinePriceChangedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketPriceListChangedEvent args)
		{
			// The event decides whether frozen tickets also lose their applied offers.
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty, args.ResetOffersOnFrozenTickets);
		}

		public void Notify(TicketsJointEvent args)
		{
			// Special prices go on first, so the offers are computed on the final prices.
			ApplyCurrentCustomerSpecialPrices(args.TargetTicket);
			ApplyOffers(args.Profile, args.TargetTicket, Maybe<TicketLine>.Empty);
		}

		public void Notify(TicketLinesCancelledEvent args)
		{
			// Offers are recomputed on the ticket inside the cancelled prepared ticket, and frozen
			// tickets are reset too.
			ApplyOffers(args.Profile, args.CancelledPreparedTicket.Ticket, Maybe<TicketLine>.Empty, true);
		}

		public void Notify(TicketCustomerChangedEvent args)
		{
			// When the event says not to reapply, prices and offers are left as they are.
			if (!args.ReapplyOffers)
			{
				return;
			}

			// The old customer's prices are undone before the new customer's are laid on. A line
			// the new customer has no special price for therefore falls back to the price list.
			RemovePreviousCustomerSpecialPrices(args.Ticket, args.PreviousCustomer);
			ApplyCurrentCustomerSpecialPrices(args.Ticket);
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty, true);
		}

		/// <summary>
		/// Resets every line and add-in to the ticket's price-list price, not only the lines that
		/// had a special price. A menu item takes the MenuItem role when it has a value and the
		/// Main role otherwise. Lines whose sale format has no price in the list, or no value for
		/// the role, keep their current price.
		/// </summary>
		private void RemovePreviousCustomerSpecialPrices(Ticket ticket, Restaurant.BuyerCustomer previousCustomer)
		{
			if (previousCustomer == null)
			{
				return;
			}

			ticket.Lines.Each(line =>
			{
				priceListRepository.FindPrice(ticket.PriceList.Id, line.Product.SaleFormatId).Apply(
					saleFormatPrice =>
					{
						if (line.Product.Type == SoldProductType.MenuItem)
						{
							if (saleFormatPrice[SaleFormatRole.MenuItem].HasValue)
							{
								line.SetNewPrice(saleFormatPrice[SaleFormatRole.MenuItem].Value);
								// Returning here skips the Main-role fallback below.
								return;
							}
						}

						if (saleFormatPrice[SaleFormatRole.Main].HasValue)
						{
							line.SetNewPrice(saleFormatPrice[SaleFormatRole.Main].Value);
						}
					});

				line.Addins.Each(addin => priceListRepository.FindPrice(ticket.PriceList.Id, addin.SaleFormatId).Apply(saleFormatPrice =>
				{
					if (saleFormatPrice[SaleFormatRole.Addin].HasValue)
					{
						line.SetNewAddinPrice(addin, saleFormatPrice[SaleFormatRole.Addin].Value);
					}
				}));
			});
		}

		private void ApplyCurrentCustomerSpecialPrices(Ticket ticket)
		{
			if (ticket.Customer == null)
			{
				// With no customer there are no special prices, and line prices are untouched.
				return;
			}

			IEnumerable<CustomerSpecialPrice> specialPrices = specialPriceRepository.FindByCustomerId(ticket.Customer.Id);
			UpdatePrices(ticket, specialPrices);
		}

		/// <summary>
		/// Each line takes the first special price whose sale format matches its product. A menu
		/// item uses MenuItem when it is set and Main otherwise; add-ins use the Addin value.
		/// Example: a menu-item line with a special price whose MenuItem is empty and Main is 4.50
		/// gets the price 4.50.
		/// </summary>
		private static void UpdatePrices(Ticket ticket, IEnumerable<CustomerSpecialPrice> specialPrices)
		{
			ticket.Lines.Each(line =>
			{
				// If several special prices share a sale format, FirstOrDefault makes the first
				// one win.
				var specialPrice = specialPrices.FirstOrDefault(x => x.SaleFormatId == line.Product.SaleFormatId);
				if (specialPrice != null)
				{
					if (line.Product.Type == SoldProductType.MenuItem && specialPrice.MenuItem.HasValue)
					{
						line.SetNewPrice(specialPrice.MenuItem.Value);
					}
					else if (specialPrice.Main.HasValue)
					{
						line.SetNewPrice(specialPrice.Main.Value);
					}
				}

				line.Addins.Each(addin =>
				{
					var addinSpecialPrice = specialPrices.FirstOrDefault(x => x.SaleFormatId == addin.SaleFormatId);
					if (addinSpecialPrice != null)
					{
						if (addinSpecialPrice.Addin.HasValue)
						{
							line.SetNewAddinPrice(addin, addinSpecialPrice.Addin.Value);
						}
					}
				});
			});
		}

		public void Notify(TicketOffersChangedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty, true);
		}

		public void Notify(MenuCompletedEvent args)
		{
			ApplyOffers(args.Profile, args.Ticket, Maybe<TicketLine>.Empty);
		}

		public void Notify(InvoiceReopenedEvent args)
		{
			ApplyOffers(args.Profile, args.ReopenedTicket, Maybe<TicketLine>.Empty);
		}

		private void ApplyOffers(DomainEventProfile profile, Ticket ticket, Maybe<TicketLine> lineToCompact, bool resetOffersOnFrozenTickets = false, bool isEphemeralTicket = false)
		{
			// The integration-services profile never recalculates offers.
			if (profile == DomainEventProfile.IntegrationServices)
			{
				return;
			}

			// With offers disabled the ticket keeps its current offers; nothing is reset.
			if (!ticket.EnableOffers)
			{
				return;
			}

			// Each pass starts from a ticket with no applied offers, so offers from the previous
			// pass don't remain. Frozen tickets are reset only when the flag is set.
			ticket.ResetAllAppliedOffers(resetOffersOnFrozenTickets);
			lineToCompact.Apply(
				line => new Ticket.TicketLinesCompacter().CompactToPreviousLine(ticket, line));

			var ticketOffers = new List<OfferAndMaxApplications>();
			
			if (!isEphemeralTicket)
			{
				// Saving happens before the offers are gathered and applied, and ephemeral content
				// is never saved.
				UnitOfWork.CurrentSession.SaveOrUpdate(ticket);
			}

			// The order of these three calls is the application order: ticket offers, then
			// customer offers, then automatic offers, each group sorted by Sort.
			ticketOffers.AddRange(GetTicketOffers(ticket));
			ticketOffers.AddRange(GetCustomerOffers(ticket.Customer));
			ticketOffers.AddRange(GetAutomaticOffers(ticket));

			// Each offer applies at most MaxApplications times, and the lines split by all offers
			// are gathered into one list for the event.
			var splittedLines = ticketOffers
				.SelectMany(x => x.Offer.Apply(ticket, x.MaxApplications, resetOffersOnFrozenTickets).SplittedLines)
				.ToList();

			DomainEvents.Raise(new OffersAppliedEvent(ticket, splittedLines));
		}

		private IEnumerable<OfferAndMaxApplications> GetCustomerOffers(Restaurant.BuyerCustomer buyerCustomer)
		{
			// A buyer with an Id of zero or less is not looked up and gets no customer offers; the
			// same holds when the repository finds no customer.
			Customer customer = buyerCustomer != null && buyerCustomer.Id > 0 ? customerRepository.FindById(buyerCustomer.Id) : null;
			if (customer == null)
			{
				return Enumerable.Empty<OfferAndMaxApplications>();
			}

			var offers = new List<OfferAndMaxApplications>();
			
			foreach (CustomerOffer customerOffer in customer.Offers)
			{
				// With no daily limit, only the offer's per-ticket limit applies.
				if (!customerOffer.MaxApplicationsPerBusinessDay.HasValue)
				{
					offers.Add(OfferAndMaxApplications.LimitedByOffer(customerOffer.Offer));
				}
				else
				{
					// The remaining allowance is clamped at zero. Example: a daily limit of 3 with
					// 2 uses today leaves 1; with 5 uses today it gives 0, so the offer can't
					// apply.
					int todayApplications = offerRepository.GetTodayApplications(customerOffer.Offer, customer);
					offers.Add(OfferAndMaxApplications.LimitedByOfferAndCustomer(
						customerOffer.Offer, global::System.Math.Max(0, customerOffer.MaxApplicationsPerBusinessDay.Value - todayApplications)));
				}
			}

			return Sort(offers);
		}

		private IEnumerable<OfferAndMaxApplications> GetAutomaticOffers(Ticket ticket)
		{
			// An empty ticket has no creation dates, and Min and Max would throw on an empty
			// sequence.
			if (ticket.Lines.Count == 0)
			{
				return Enumerable.Empty<OfferAndMaxApplications>();
			}
			
			// The range runs from the earliest to the latest line creation day, with the time of
			// day dropped. Example: lines created late on day 1 and early on day 2 look for offers
			// applicable across both days.
			DateTime minimumDate = ticket.Lines.Min(x => x.CreationDate).Date;
			DateTime maximumDate = ticket.Lines.Max(x => x.CreationDate).Date;

			var automaticOffers = offerRepository
				.FindApplicableBetween(ticket.OpenerPos, minimumDate, maximumDate, OfferApplicationMode.AllTickets)
				.Select(OfferAndMaxApplications.LimitedByOffer);

			return Sort(automaticOffers);
		}

		private IEnumerable<OfferAndMaxApplications> GetTicketOffers(Ticket ticket)
		{
			return Sort(ticket.Offers.Select(OfferAndMaxApplications.LimitedByOffer));
		}

		/// <summary>
		/// Newest FromDate first; offers with the same FromDate are ordered by descending Id.
		/// </summary>
		private IEnumerable<OfferAndMaxApplications> Sort(IEnumerable<OfferAndMaxApplications> offers)
		{
			return offers
				.OrderByDescending(x => x.Offer.FromDate)
				.ThenByDescending(x => x.Offer.Id);
		}

		/// <summary>
		/// Pairs an offer with the number of times it may apply in one recalculation.
		/// </summary>
		private class OfferAndMaxApplications
		{
			public static OfferAndMaxApplications LimitedByOffer(Offer offer)
			{
				return new OfferAndMaxApplications()
				{
					Offer = offer,
					MaxApplications = offer.MaxApplicationsPerTicket ?? int.MaxValue
				};
			}

			public static OfferAndMaxApplications LimitedByOfferAndCustomer(Offer offer, int maxCustomerApplications)
			{
				// A negative remaining count is rejected as a precondition.
				Check.Require(maxCustomerApplications >= 0, "El número máximo de aplicaciones por cliente no puede ser negativo");

				return new OfferAndMaxApplications()
				{
					Offer = offer,
					MaxApplications = global::System.Math.Min(maxCustomerApplications, (offer.MaxApplicationsPerTicket ?? int.MaxValue))
				};
			}

			private OfferAndMaxApplications()
			{
			}

			public Offer Offer { get; private set; }

			public int MaxApplications { get; private set; }
		}
	}
}
