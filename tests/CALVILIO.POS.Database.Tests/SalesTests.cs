using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Factories.Impl;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Opens a ticket with its lines on a saved POS and invoices it, saving through NHRepository
    /// (what 020's NHTicketRepository and NHInvoiceRepository use), then reads both back.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class SalesTests
    {
        /// <summary>The sale centers the ticket factory reads, from the database.</summary>
        private class SaleCenters : ISaleCenterRepository
        {
            private readonly NHRepository<SaleCenter> inner = new NHRepository<SaleCenter>();
            public void Save(SaleCenter entity) => inner.Save(entity);
            public void Delete(SaleCenter entity) => inner.Delete(entity);
            public SaleCenter FindById(int id) => inner.Get(id);
            public IList<SaleCenter> FindAll() => inner.FindAll();
        }

        [Fact]
        public void A_ticket_with_lines_and_its_invoice_are_saved_and_read_back()
        {
            var ids = Persist.InUnitOfWork(() =>
            {
                using (DomainEvents.Mute())
                {
                    var vat = new Vat(2, "IVA 21", 0.21m, 0m);
                    new NHRepository<Vat>().Save(vat);
                    var workplace = new Workplace { ServiceChargeSettings = new ServiceChargeSettings(0m, vat, TicketType.VatIncluded, false) };
                    new NHRepository<Workplace>().Save(workplace);
                    var group = new PosGroup("Todos", workplace);
                    new NHRepository<PosGroup>().Save(group);
                    var pos = new Pos("TPV") { Group = group };
                    new NHRepository<PosBase>().Save(pos);
                    var user = new User("Ana");
                    new NHRepository<User>().Save(user);
                    var priceList = new PriceList("Sala", TicketType.VatIncluded);
                    new NHRepository<PriceList>().Save(priceList);
                    var saleCenter = new SaleCenter("Sala", priceList, new InactivityConfiguration());
                    new SaleCenters().Save(saleCenter);
                    var cash = new PaymentMethod("Efectivo") { GiveChange = true };
                    new NHRepository<PaymentMethod>().Save(cash);
                    var serie = new Serie(DocumentType.BasicInvoice, "T");
                    new NHRepository<Serie>().Save(serie);

                    var location = new TicketLocation(saleCenter.Id, "Sala", "Mesa 1", WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false);
                    var ticket = new TicketFactory(new SaleCenters(), null).CreateFor(location, pos, user, DateTime.Today);
                    ticket.AddLine(user.Id, 1, SoldProduct.Standard(1, "Agua", 1, "Agua", 1.50m, vat.Id, vat.VatRate, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 2);
                    ticket.AddLine(user.Id, 1, SoldProduct.Standard(2, "Café", 1, "Café", 1.20m, vat.Id, vat.VatRate, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 1);
                    new NHRepository<Ticket>().Save(ticket);

                    var invoices = new NHRepository<Invoice>();
                    var invoice = Invoice.Create(new CreateInvoiceParams(DocumentType.BasicInvoice, () => serie.GenerateSerialNumber(), DateTime.Today, pos, user,
                        new[] { new CollectAmount(pos, cash, ticket.Amount.Net) }).SaveUsing(invoices.Save), ticket);
                    return new[] { ticket.Id, invoice.Id };
                }
            });

            Persist.InUnitOfWork(() =>
            {
                var ticket = new NHRepository<Ticket>().Get(ids[0]);
                Assert.Equal(new[] { "Agua", "Café" }, ticket.Lines.Select(x => x.Product.ProductName).ToArray());
                Assert.Equal(4.20m, ticket.Amount.Net);
                Assert.True(ticket.IsFrozen);
                var invoice = new NHRepository<Invoice>().Get(ids[1]);
                Assert.Equal(ticket, invoice.Items.Cast<Ticket>().Single());
                Assert.Equal(4.20m, invoice.Amount.Net);
                Assert.Equal("Efectivo", invoice.Payments.Single().Method.Name);
                return 0;
            });
        }
    }
}
