/*
 * Adds AddLine shortcuts that pass default arguments to the full Ticket.AddLine overload. It also
 * adds FixNet, which forces a ticket's net amount to a target value. FixNet appends a correction
 * line and tunes its unit price until the net matches. When the price steps overshoot the target,
 * it puts the rest of the difference into the cash discount.
 */
using System;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using System.Diagnostics;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Ordering
{
    public static class TicketExtensions
    {
        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, decimal quantity)
        {
            return AddLine(ticket, userId, warehouseId, soldProduct, new SoldProduct[0], quantity);
        }

        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, SoldProduct addin, decimal quantity, bool compactLines = true)
        {
            return AddLine(ticket, userId, warehouseId, soldProduct, new[] { addin }, quantity, compactLines);
        }

        /// <summary>
        /// A null removedIngredients becomes an empty array, so the full overload never receives
        /// null there.
        /// </summary>
        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, decimal quantity, bool compactLines, string couponCode, RemovedIngredient[] removedIngredients = null, int? seatNumber = null)
        {
            return ticket.AddLine(userId, warehouseId, soldProduct, new SoldProduct[0], quantity, null, string.Empty, compactLines, couponCode, removedIngredients ?? new RemovedIngredient[0], seatNumber);
        }

        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, SoldProduct[] addins, decimal quantity, bool compactLines = true, int? seatNumber = null)
        {
            return ticket.AddLine(userId, warehouseId, soldProduct, addins, quantity, null, string.Empty, compactLines, "", new RemovedIngredient[0], seatNumber);
        }

        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, SoldProduct[] addins, decimal quantity, TicketLine menuHeader, int? seatNumber = null)
        {
            return ticket.AddLine(userId, warehouseId, soldProduct, addins, quantity, menuHeader, string.Empty, true, "", new RemovedIngredient[0], seatNumber);
        }

        public static TicketLine AddLine(this Ticket ticket, int userId, int warehouseId, SoldProduct soldProduct, SoldProduct[] addins, decimal quantity, TicketLine menuHeader, string couponCode, int? seatNumber)
        {
            return ticket.AddLine(userId, warehouseId, soldProduct, addins, quantity, menuHeader, string.Empty, true, couponCode, new RemovedIngredient[0], seatNumber);
        }

        public static void FixNet(this Ticket ticket, decimal total) {
            // Gives -1 while the net is above the target and 1 otherwise. It is re-evaluated on
            // each pass so the loop can tell when it has crossed the target.
            Func<int> dir = () => ticket.Amount.Net > total ? -1 : 1;
            int fd = dir();
            // The correction product copies VAT, surcharge, options and price list from the last
            // line, so the ticket must already have at least one line.
            var last = ticket.Lines.Last();
            var fixProduct = new SoldProduct(
                0,
                Localize.Text(Res.Msg.MSG_FIX_TICKET_NET_PRODUCT),
                1,
                Localize.Text(Res.Msg.MSG_FIX_TICKET_NET_PRODUCT),
                0,
                last.Product.VatId,
                last.Product.VatRate,
                last.Product.SurchargeRate,
                last.Product.PreparationOptions,
                            last.Product.PriceListId,
                ProductPrintMode.IfHasPrice,
                SoldProductType.Standard,
                "",
                SoldLot.Null,
                null,
                Size.Null,
                Color.Null
            );
            // Quantity is fd (±1), so raising this line's unit price moves the net toward the
            // target. Passing compactLines false keeps it from merging into an existing line.
            var fixLine = ticket.AddLine(last.UserId, last.WarehouseId, fixProduct, fd, false, "");
            // This check runs after the correction line has been added, so the ticket keeps that
            // line when it throws.
            if (ticket.Amount.Net.DecimalPlaces() > 2 || total.DecimalPlaces() > 2) {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_FIX_TICKET_NET_BECAUSE_TICKET_OR_NET_HAS_MORE_THAN_TWO_DECIMAL_PLACES));
            }

            var wait = Stopwatch.StartNew();
            while (ticket.Amount.Net != total) {
                // The direction has flipped, so the last price step overshot the target. The
                // leftover difference goes into the cash discount instead. If the net still does
                // not equal the target after that, FixNet throws.
                if (dir() != fd) {
                    ticket.SetCashDiscount(ticket.CashDiscount + ticket.Amount.Net - total);
                    if (ticket.Amount.Net == total) break;
                    else throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_FIX_TICKET_NET_BECAUSE_THERE_IS_NO_VALID_UNIT_PRICE));
                }
                // The step is a tenth of the gap, rounded to cents and never below 0.01. For a net
                // of 100.00 and a target of 99.50, the step is 0.05. With a gap of 0.04, 0.004
                // rounds to 0.00, so the step becomes 0.01.
                var adjustment = Math.Max(Math.Round(Math.Abs((ticket.Amount.Net - total) / 10), 2), 0.01m);
                ticket.SetNewPrice(fixLine, fixLine.UnitPrice + adjustment);
                // The loop is limited to 5000 ms, except when a debugger is attached.
                if (!Debugger.IsAttached) Check.Ensure(wait.ElapsedMilliseconds < 5000, "Se ha superado el tiempo de espera al ajustar totales");
            }
        }
    }
}
