/*
 * Creates and clones tickets. CreateFor looks up the sale center of a location and builds a ticket
 * with that center's price list, the workplace tip settings and the service charge. The clone
 * methods copy an open ticket and then overwrite Id and GlobalId on the ticket and each line by
 * reflection. They either restore the source's identity or set Id to 0 and keep the clone's own
 * GlobalId. CreateTicketForRefund rebuilds the lines of an invoice's tickets into a new ticket
 * through CreateFor and AddLine, with domain events muted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Factories.Impl
{
    public class TicketFactory : ITicketFactory
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPriceListRepository priceListRepository;

        public TicketFactory(ISaleCenterRepository saleCenterRepository, IPriceListRepository priceListRepository)
        {
            this.saleCenterRepository = saleCenterRepository;
            this.priceListRepository = priceListRepository;
        }

        public Ticket CreateFor(TicketLocation ticketLocation, PosBase pos, User user, DateTime businessDate)
        {
            Check.Require(ticketLocation != null, "ticketLocation debe ser != null");
            Check.Require(user != null, "El usuario no puede ser nulo");

            SaleCenter saleCenter = this.saleCenterRepository.FindById(ticketLocation.SaleCenterId);

            // A missing sale center fails here with the location's description, before
            // saleCenter.PriceList would be dereferenced.
            Check.Assert(saleCenter != null, "No existe ningún centro de venta con Id {0} para la ubicación '{1}'".F(ticketLocation.SaleCenterId, ticketLocation.FullDescription));

            var ticket = new Ticket(saleCenter.PriceList, ticketLocation, user, pos, businessDate);
            
            // Only the fixed tip mode copies the workplace's fixed tip settings, while the service
            // charge below is applied in every case.
            if (ticket.TipSettingsMode == TipSettingsMode.Fixed)
            {
                ticket.SetTipSettings(pos.Workplace.FixedTipSettings);
            }

            ticket.ApplyServiceCharge(AppliedServiceCharge.Create(pos.Workplace.ServiceChargeSettings));

            return ticket;
        }

        public Ticket CloneOpenedWithIdentity(Ticket original, bool keepDiscounts)
        {
            Ticket clonedTicket = CloneOpenedData(original, true, keepDiscounts);

            return AddClonedLines(original, clonedTicket, true);
        }

        private static Ticket CloneOpenedData(Ticket source, bool preserveIdentity, bool keepDiscounts)
        {
            // keepDiscounts chooses between CloneAsOpen, which keeps discounts, and the
            // discount-free clone. With preserveIdentity the source's Id and GlobalId are written
            // back; otherwise Id becomes 0 and the clone's GlobalId stays.
            Ticket clonedTicket = keepDiscounts ? source.CloneAsOpen(false, true, true) : source.CloneAsOpenedWithoutDiscounts();
            // Rompemos la inmutabilidad para restaurar el id del ticket
            ChangeId(clonedTicket, preserveIdentity ? source.Id : 0, preserveIdentity ? source.GlobalId : clonedTicket.GlobalId);
            return clonedTicket;
        }

        private static Ticket AddClonedLines(Ticket source, Ticket target, bool preserveIdentity)
        {
            // Lines are paired by index, so the clone must hold at least as many lines as the
            // source, in the same order, or target.Lines[i] throws.
            for (int i = 0; i < source.Lines.Count; i++)
            {
                ChangeId(target.Lines[i], preserveIdentity ? source.Lines[i].Id : 0, preserveIdentity ? source.Lines[i].GlobalId : target.Lines[i].GlobalId);
            }

            return target;
        }

        public Ticket CloneOpenedWithoutIdentity(Ticket original, bool keepDiscounts)
        {
            Ticket clonedTicket = CloneOpenedData(original, false, keepDiscounts);

            return AddClonedLines(original, clonedTicket, false);
        }

        private static void ChangeId<T>(Common.Entity<T> entity, int newId, Guid newGlobalId) where T : Common.Entity<T>
        {
            // The id field is read from the Entity<T> base type but globalId from T itself, so T
            // must declare a private instance field named globalId. If either lookup finds
            // nothing, the assertions fail before any value is set.
            FieldInfo idField = typeof(Common.Entity<T>).GetField("id", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            FieldInfo globalIdField = typeof(T).GetField("globalId", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);

            Check.Assert(idField != null);
            Check.Assert(globalIdField != null);

            idField.SetValue(entity, newId);
            globalIdField.SetValue(entity, newGlobalId);
        }

        public Ticket CreateTicketForRefund(DateTime businessDay, PosBase pos, User user, Invoice originalInvoice)
        {
            Ticket newTicket;
            Dictionary<TicketLine, TicketLine> originalToNewLineMap;

            // Domain events raised while the refund ticket is built are muted for the scope of
            // this using block.
            using (DomainEvents.Mute())
            {
                // A single-ticket invoice holds tickets directly, and any other invoice holds
                // delivery notes whose tickets are used. An item of the wrong type makes the cast
                // throw.
                Ticket[] tickets = originalInvoice.ContentType == InvoiceContentType.SingleTicket ? originalInvoice.Items.Cast<Ticket>().ToArray() : originalInvoice.Items.Cast<DeliveryNote>().Select(x => x.Ticket).ToArray();
                // A refund is refused when any source ticket reports a cash discount or a discount
                // rate.
                if (tickets.Any(x => x.HasCashDiscount || x.HasDiscountRate))
                    throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_TICKET_FROM_INVOICE_WITH_DISCOUNTS));

                // The new ticket takes the location of the first ticket, and First throws if the
                // invoice has no items.
                newTicket = CreateFor(tickets.First().Location, pos, user, businessDay);
                originalToNewLineMap = new Dictionary<TicketLine, TicketLine>();

                // Lines from all tickets are added in ascending Id order. An owner line must
                // therefore come before the lines it owns, because AddLine looks owners up in the
                // map and throws KeyNotFoundException otherwise.
                tickets.SelectMany(d => d.Lines).OrderBy(x => x.Id).Each(originalLine =>
                {
                    // When a product comes from another price list, the ticket is switched to that
                    // list before the line is added. An unknown list throws DomainException.
                    if (newTicket.PriceList.Id != originalLine.Product.PriceListId)
                    {
                        PriceList priceList = this.priceListRepository.FindById(originalLine.Product.PriceListId);
                        if (priceList == null)
                            throw new DomainException(Localize.Text(Res.Msg.MSG_APPLIED_PRODUCT_PRICE_LIST_NOT_EXISTS,
                                originalLine.Product.PriceListId, originalLine.Product.SaleFormatName));
                        newTicket.SaleCenterPriceListHasChangedTo(priceList);
                    }
                    var newLine = this.AddLine(newTicket, originalLine, user, originalToNewLineMap);
                    // Dictionary.Add throws on a duplicate key, so the same TicketLine instance
                    // must not appear twice across the tickets.
                    originalToNewLineMap.Add(originalLine, newLine);
                });

                if (originalInvoice.Customer != null)
                {
                    // Both price-list arguments use the ticket's current list, which is the one
                    // left by the last switch in the loop.
                    newTicket.SetBuyerCustomer(originalInvoice.Customer, newTicket.PriceList, newTicket.PriceList, false, false);
                }
            }

            return newTicket;
        }

        private TicketLine AddLine(Ticket newTicket, TicketLine originalLine, User newUser, IDictionary<TicketLine, TicketLine> newLines)
        {
            // The cash discount is turned into a per-unit amount with precision 2 and later
            // multiplied by the new line's quantity. With rounding to two decimals, 10.00 over
            // quantity 3 gives 3.33 per unit, so the new line gets 9.99.
            var originalCashDiscountPerUnit = Math.Div(originalLine.CashDiscount, originalLine.Quantity, 2);

            TicketLine newLine = newTicket.AddLine(
                newUser.Id,
                originalLine.WarehouseId,
                originalLine.Product,
                originalLine.Addins.ToArray(),
                originalLine.Quantity,
                originalLine.Owner != null ? newLines[originalLine.Owner] : null,
                originalLine.Notes, true,
                originalLine.ConsumedCouponCode,
                originalLine.RemovedIngredients,
                originalLine.SeatNumber);

            // The cash discount is recomputed from newLine.Quantity, while the discount rate, its
            // user and the named discount are copied unchanged.
            newTicket.SetCashDiscount(newLine, Math.Mult(new[] { originalCashDiscountPerUnit, newLine.Quantity }, 2), originalLine.CashDiscountUserId);
            newTicket.SetDiscountRate(newLine, originalLine.DiscountRate, originalLine.DiscountRateUserId);
            newLine.AppliedNamedDiscount = originalLine.AppliedNamedDiscount;

            return newLine;
        }
    }
}
