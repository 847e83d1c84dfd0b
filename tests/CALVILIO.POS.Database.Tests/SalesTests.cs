/*
 * Builds everything a sale needs: a VAT, a workplace with a service charge, a POS group, a user, a
 * POS with its day open, a price list, a sale center, a cash payment method and an invoice series.
 * It then opens a ticket at a table, adds two lines, saves the ticket and invoices it for its net
 * amount. All of this happens in one unit of work with domain events muted. A second unit of work
 * reads the ticket and invoice back and checks lines, totals, the frozen state, the payment and
 * the invoice lookup by ticket id.
 */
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
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// Opens a ticket with its lines on a saved POS and invoices it, saving through CALVILIO.POS.Persistence's
    /// repositories (NHTicketRepository built with the TicketFactory the container gives it,
    /// NHInvoiceRepository, ...), then reads both back through them.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class SalesTests
    {
        [Fact]
        public void A_ticket_with_lines_and_its_invoice_are_saved_and_read_back()
        {
            // The same ticket and invoice repositories serve both the write and the read.
            var tickets = new NHTicketRepository(new TicketFactory(new NHSaleCenterRepository(), new NHPriceListRepository()));
            var invoices = new NHInvoiceRepository();
            var ids = Persist.InUnitOfWork(() =>
            {
                using (DomainEvents.Mute())
                {
                    var vat = new Vat(2, "IVA 21", 0.21m, 0m);
                    new NHVatRepository().SaveNew(vat);
                    var workplace = new Workplace { ServiceChargeSettings = new ServiceChargeSettings(0m, vat, TicketType.VatIncluded, false) };
                    new NHWorkplaceRepository().Save(workplace);
                    var group = new PosGroup("Todos", workplace);
                    new NHPosGroupRepository().Save(group);
                    var user = new User("Ana");
                    new NHUserRepository().Save(user);
                    var pos = new Pos("TPV") { Group = group };
                    // The POS is saved with its day already opened for this user and today.
                    pos.OpenDay(user, DateTime.Today, 0m);
                    new NHPosRepository().Save(pos);
                    var priceList = new PriceList("Sala", TicketType.VatIncluded);
                    new NHPriceListRepository().Save(priceList);
                    var saleCenter = new SaleCenter("Sala", priceList, new InactivityConfiguration());
                    new NHSaleCenterRepository().Save(saleCenter);
                    var cash = new PaymentMethod("Efectivo") { GiveChange = true };
                    new NHPaymentMethodRepository().Save(cash);
                    var serie = new Serie(DocumentType.BasicInvoice, "T");
                    new NHSerieRepository().Add(serie);

                    // The location carries the saved sale center's id, so the sale center must be
                    // saved before the ticket is created.
                    var location = new TicketLocation(saleCenter.Id, "Sala", "Mesa 1", WhenAskForTableCompanions.Never, WhenAskForFriendlyName.Never, false);
                    var ticket = tickets.CreateNewTicket(location, user, pos);
                    // Worked total: two Agua at 1.50 plus one Café at 1.20 gives 2 × 1.50 + 1.20 =
                    // 4.20, the net that both the ticket and the invoice must show.
                    ticket.AddLine(user.Id, 1, SoldProduct.Standard(1, "Agua", 1, "Agua", 1.50m, vat.Id, vat.VatRate, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 2);
                    ticket.AddLine(user.Id, 1, SoldProduct.Standard(2, "Café", 1, "Café", 1.20m, vat.Id, vat.VatRate, 0, PreparationOptions.Null, priceList.Id, ProductPrintMode.IfHasPrice, SoldLot.Null, Size.Null, Color.Null), 1);
                    tickets.Save(ticket);

                    // The serial number comes from the series through a lambda. A single cash
                    // payment covers the ticket's whole net amount, and SaveUsing hands the
                    // invoice to invoices.Add.
                    var invoice = Invoice.Create(new CreateInvoiceParams(DocumentType.BasicInvoice, () => serie.GenerateSerialNumber(), DateTime.Today, pos, user,
                        new[] { new CollectAmount(pos, cash, ticket.Amount.Net) }).SaveUsing(invoices.Add), ticket);
                    return new[] { ticket.Id, invoice.Id };
                }
            });

            Persist.InUnitOfWork(() =>
            {
                var ticket = tickets.GetForReadOnly(ids[0]);
                Assert.Equal(new[] { "Agua", "Café" }, ticket.Lines.Select(x => x.Product.ProductName).ToArray());
                Assert.Equal(4.20m, ticket.Amount.Net);
                // The invoiced ticket reads back as frozen.
                Assert.True(ticket.IsFrozen);
                var invoice = invoices.FindById(ids[1]);
                // The invoice's items must hold exactly this ticket.
                Assert.Equal(ticket, invoice.Items.Cast<Ticket>().Single());
                Assert.Equal(4.20m, invoice.Amount.Net);
                Assert.Equal("Efectivo", invoice.Payments.Single().Method.Name);
                // Looking an invoice up by ticket id must give the same invoice as looking it up
                // by its own id.
                Assert.Equal(invoice, invoices.FindByTicketId(ids[0]));
                return 0;
            });
        }
    }
}
