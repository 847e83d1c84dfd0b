/*
 * Works out ticket totals on real domain objects, with no database behind them. OpenTicket builds
 * a ticket through the ticket factory over an in-memory sale-centre repository, and Product builds
 * the sold lines. Each test then reads Amount after adding lines, discounts or offers. Most tests
 * mute domain events so that no listener runs, while one registers a handler to record a payment
 * announcement. Fake makes interface proxies whose calls return a given answer or a default value,
 * which lets the offer listener and the unit of work run against stubbed repositories and
 * sessions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.EventListeners.Impl;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories.Impl;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Castle.DynamicProxy;
using NHibernate;
using Xunit;

namespace CALVILIO.POS.Domain.Tests
{
    public class TicketAmountTests
    {
        /// <summary>
        /// Holds a single sale centre: FindById returns it for any id, FindAll returns only it, and
        /// Save and Delete do nothing, so the factory always finds the same centre and price list.
        /// </summary>
        private class SaleCenters : ISaleCenterRepository
        {
            private readonly SaleCenter saleCenter;
            public SaleCenters(SaleCenter saleCenter) { this.saleCenter = saleCenter; }
            public void Save(SaleCenter entity) { }
            public void Delete(SaleCenter entity) { }
            public SaleCenter FindById(int id) => saleCenter;
            public IList<SaleCenter> FindAll() => new[] { saleCenter };
        }

        /// <summary>
        /// The price list takes the ticket type, so VatIncluded or VatNotIncluded passed here
        /// decides whether the prices of added lines are read with VAT or before it.
        /// </summary>
        private static Ticket OpenTicket(TicketType type)
        {
            var priceList = new PriceList("Sala", type);
            var factory = new TicketFactory(new SaleCenters(new SaleCenter("Sala", priceList, new InactivityConfiguration())), null);
            // A workplace always names the VAT of its service charge; here the charge rate is 0.
            var workplace = new Workplace { ServiceChargeSettings = new ServiceChargeSettings(0m, new Vat(1, "IVA 10", 0.10m, 0m), TicketType.VatIncluded, false) };
            // The POS belongs to a group whose workplace carries the service charge settings
            // above, so every ticket opened here charges no service.
            var pos = new Pos("TPV") { Group = new PosGroup("Todos", workplace) };
            var location = new TicketLocation(1, "Sala", "Mesa 1", WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false);
            return factory.CreateFor(location, pos, new User("Ana"), DateTime.Today);
        }

        /// <summary>
        /// Names and the sixth argument come from the id, so Product(1, …) and Product(2, …) are
        /// different products; only the price and the VAT rate change between calls.
        /// </summary>
        private static SoldProduct Product(int id, decimal price, decimal vatRate) =>
            SoldProduct.Standard(id, "P" + id, 1, "P" + id, price, id, vatRate, 0, PreparationOptions.Null, 0, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null);

        [Fact]
        public void VatIncludedTicketSplitsPricesIntoGrossAndTaxPerRateAfterTheTicketDiscount()
        {
            using (DomainEvents.Mute())
            {
                var ticket = OpenTicket(TicketType.VatIncluded);
                // At 21%, 12.10 with VAT is 10.00 before it, so two units make 24.20; with the
                // 11.00 line at 10%, that is the 35.20 the ticket discount works on.
                ticket.AddLine(1, 1, Product(1, 12.10m, 0.21m), 2);
                ticket.AddLine(1, 1, Product(2, 11.00m, 0.10m), 1);
                ticket.SetDiscountRate(0.10m, 1);

                // 35.20 with VAT less 10%: gross 18.00 + 9.00, VAT 3.78 + 0.90.
                Assert.Equal(27.00m, ticket.Amount.Gross);
                Assert.Equal(4.68m, ticket.Amount.Tax);
                // Net is gross plus tax (27.00 + 4.68), and Total equals it because the
                // workplace's service charge rate is 0.
                Assert.Equal(31.68m, ticket.Amount.Net);
                Assert.Equal(31.68m, ticket.Amount.Total);
            }
        }

        [Fact]
        public void VatNotIncludedTicketTakesTheCashDiscountOffTheBaseAndAddsTaxOnTop()
        {
            using (DomainEvents.Mute())
            {
                var ticket = OpenTicket(TicketType.VatNotIncluded);
                ticket.AddLine(1, 1, Product(1, 10.00m, 0.21m), 3);
                // Three units at 10.00 before VAT make 30.00, and the 6.00 cash discount comes off
                // that base before any tax is added.
                ticket.SetCashDiscount(6.00m, 1);

                // Prices are before VAT: 30.00 less 6.00 gives 24.00, plus 21% VAT.
                Assert.Equal(24.00m, ticket.Amount.Gross);
                // 5.04 is 21% of 24.00, and Net 29.04 is their sum.
                Assert.Equal(5.04m, ticket.Amount.Tax);
                Assert.Equal(29.04m, ticket.Amount.Net);
            }
        }

        [Fact]
        public void APerUnitCashOfferTakesAtMostTheLineTotal()
        {
            using (DomainEvents.Mute())
            {
                var ticket = OpenTicket(TicketType.VatIncluded);
                ticket.AddLine(1, 1, Product(1, 3.00m, 0.10m), 3);
                // The strategy is applied directly, without going through the offer listener, on a
                // schedule that is always in force.
                new DiscountStrategy(new[] { 1 }, 1, 4.00m, DiscountMode.Cash, DiscountStrategyApplyBy.Units, OfferCandidates.MostExpensive)
                    .Apply(Schedule.Always(), ticket, new AppliedOffer(1, "OFERTA"));

                // 4.00 off each of three units at 3.00: the line's 9.00 comes off, no more.
                Assert.Equal(0m, ticket.Amount.Net);
            }
        }

        [Fact]
        public void OffersOnAJoinedTicketAreWorkedOutOnTheCustomersSpecialPrices()
        {
            using (DomainEvents.Mute())
            {
                var ticket = OpenTicket(TicketType.VatIncluded);
                ticket.AddLine(1, 1, Product(1, 10.00m, 0.10m), 1);
                // The buyer customer has id 7, which is the customer the fake special-price
                // repository below answers for.
                ticket.SetBuyerCustomer(new BuyerCustomer(7, "B1", "Cliente", "Cliente", 0m, false, "ES", new CALVILIO.POS.Common.Restaurant.Address()), Maybe<PriceList>.Empty, ticket.PriceList, reapplyOffers: false);
                // The line at 10.00 is sold for 5.00 by the offer; the customer pays 8.00 for it.
                var offer = new Offer(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), "Oferta", "OF",
                    new FixedPriceStrategy(new[] { 1 }, 1, new Dictionary<int, decimal> { { ticket.PriceList.Id, 5.00m } }));
                // Offer's constructor takes no id, so reflection gives it id 1.
                typeof(Offer).GetProperty("Id").SetValue(offer, 1);
                // Only FindApplicableBetween on the offer repository returns the offer. The
                // special-price repository answers any call with customer 7's price of 8.00. Every
                // other reference-typed call returns null, and every value-typed one returns its
                // default.
                var listener = new OfferListener(
                    Fake<IOfferRepository>(call => call.Method.Name == "FindApplicableBetween" ? new[] { offer } : null),
                    Fake<ICustomerRepository>(call => null),
                    Fake<ICustomerSpecialPriceRepository>(call => new[] { new CustomerSpecialPrice(1, 7, 8.00m, null, null) }),
                    Fake<IPriceListRepository>(call => null));
                // Notify runs inside UnitOfWork.Start, which needs an initialized session factory,
                // so the static unit of work gets a fake factory whose sessions answer null to
                // everything.
                UnitOfWork.Initialize(Fake<ISessionFactory>(call => Fake<ISession>(_ => null)));
                using (UnitOfWork.Start())
                {
                    // Joining a second, empty ticket into this one raises the event the offer
                    // listener handles. The assert below shows the result is worked out from the
                    // offer's 5.00.
                    listener.Notify(new TicketsJointEvent(OpenTicket(TicketType.VatIncluded), ticket, null, null));
                }

                Assert.Equal(5.00m, ticket.Amount.Net);
            }
        }

        /// <summary>An implementation of T whose calls give what answer gives, or the default of value types.</summary>
        private static T Fake<T>(Func<IInvocation, object> answer) where T : class =>
            new ProxyGenerator().CreateInterfaceProxyWithoutTarget<T>(new Answering(answer));

        /// <summary>
        /// An interceptor with no target behind it, so it answers every call on the proxy by
        /// itself.
        /// </summary>
        private class Answering : Castle.DynamicProxy.IInterceptor
        {
            private readonly Func<IInvocation, object> answer;
            public Answering(Func<IInvocation, object> answer) { this.answer = answer; }
            public void Intercept(IInvocation invocation)
            {
                var type = invocation.Method.ReturnType;
                // Value-typed results such as bool or int come from Activator, so a fake never
                // hands null where a struct is expected. typeof(void) also counts as a value type,
                // so it is excluded here, and void calls reach answer like reference-typed ones.
                invocation.ReturnValue = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : answer(invocation);
            }
        }

        [Fact]
        public void APaymentAtTheTableIsAnnouncedOnce()
        {
            var ticket = OpenTicket(TicketType.VatIncluded);
            var pos = new Pos("TPV");
            var announced = new List<bool>();
            // Register returns a disposable, so only events raised inside this block are recorded.
            // The list keeps one flag per announcement, in order.
            using (DomainEvents.Register<TicketPaymentAddedEvent>(e => announced.Add(e.IsTablePayment)))
            {
                ticket.AddLine(1, 1, Product(1, 10.00m, 0.10m), 1);
                // The 10.00 payment covers the line. The assert wants exactly one event with
                // IsTablePayment true, so a second announcement or a non-table one fails it.
                ticket.AddTablePayment(pos, new DocumentPayment(pos, DateTime.Today, new PaymentMethod("Tarjeta"), 10.00m, 0m, 0m));
            }

            Assert.Equal(new[] { true }, announced);
        }

        [Fact]
        public void AddinsCanBeChangedAfterTheVatOfTheLineWasUpdated()
        {
            using (DomainEvents.Mute())
            {
                var ticket = OpenTicket(TicketType.VatIncluded);
                // This overload takes a 1.00 addin besides the 10.00 main product, both at 10%
                // VAT.
                var line = ticket.AddLine(1, 1, Product(1, 10.00m, 0.10m), Product(2, 1.00m, 0.10m), 1);
                // The VAT lookup finds nothing for any rate. The test checks that ChangeAddins
                // still works on a line whose VAT was updated this way.
                line.UpdateVat(_ => Maybe<Vat>.Empty);

                ticket.ChangeAddins(line, new[] { Product(3, 2.00m, 0.10m) });

                // 12.00 is the 10.00 main product plus the new 2.00 addin, so the 1.00 addin was
                // replaced, not kept.
                Assert.Equal(12.00m, ticket.Amount.Net);
            }
        }
    }
}
