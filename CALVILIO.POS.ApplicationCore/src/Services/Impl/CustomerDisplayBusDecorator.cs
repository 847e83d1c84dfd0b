/*
 * Mirrors sale activity on a customer-facing two-line display by overriding BusDecorator's
 * BeforeProcess and AfterProcess hooks. Before processing, a payment operation shows the pending
 * total and a ticket release blanks the screen. After processing, an added ticket line shows the
 * line and the ticket's pending amount. Each closing, document-creating, refund or payment request
 * shows its sale's net amount, paid amount and change. Every text is built from a localized
 * template with amounts formatted without a currency symbol.
 */
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.CustomerDisplay;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class CustomerDisplayBusDecorator : BusDecorator
    {
        readonly ICustomerDisplay display;

        public CustomerDisplayBusDecorator(IBus inner, ICustomerDisplay display)
            : base(inner)
        {
            this.display = display;
        }

        protected override void BeforeProcess(ref AbstractMessage request)
        {
            // These run on the request alone, before any response exists, so a payment amount is
            // taken from the request's PendingAmount.
            if (request is CreatePaymentOperationRequest) { DisplayPaymentOperation(request.As<CreatePaymentOperationRequest>()); }
            if (request is ReleaseTicketRequest) { ClearDisplay(); }
        }

        protected override void AfterProcess(AbstractMessage request, ref AbstractMessage response)
        {
            // The line text comes from the request's product and quantity, but the pending total
            // can only be read from the response's updated ticket.
            if (request is AddTicketLineRequest) { DisplayLineAdded(request.As<AddTicketLineRequest>(), response.As<AddTicketLineResponse>()); }

            // Every sale-producing request below reads Sale from its own response type and shows
            // the same total and change summary.
            if (request is CloseTicketRequest) { DisplaySale(response.As<CloseTicketResponse>().Sale); }
            if (request is CreateSalesOrderRequest) { DisplaySale(response.As<CreateSalesOrderResponse>().Sale); }
            if (request is CreateDeliveryNoteRequest) { DisplaySale(response.As<CreateDeliveryNoteResponse>().Sale); }
            if (request is CloseSalesOrderRequest) { DisplaySale(response.As<CloseSalesOrderResponse>().Sale); }
            if (request is ChangeInvoicePaymentRequest) { DisplaySale(response.As<ChangeInvoicePaymentResponse>().Sale); }
            if (request is RefundInvoiceRequest) { DisplaySale(response.As<RefundInvoiceResponse>().Sale); }
            if (request is CreateInvoiceFromDeliveryNotesRequest) { DisplaySale(response.As<CreateInvoiceFromDeliveryNotesResponse>().Sale); }

            if (request is AddTicketPaymentsRequest) { DisplaySale(response.As<AddTicketPaymentsResponse>().Sale); }
            if (request is AddDeliveryNotePaymentsRequest) { DisplaySale(response.As<AddDeliveryNotePaymentsResponse>().Sale); }
            if (request is AddSalesOrderPaymentsRequest) { DisplaySale(response.As<AddSalesOrderPaymentsResponse>().Sale); }
        }

        #region Private Members

        void ClearDisplay()
        {
            // Both lines are sent as empty strings, which clears the screen.
            display.Display("", "");
        }

        void DisplayPaymentOperation(CreatePaymentOperationRequest request)
        {
            // Only the top line carries the total; the bottom line is blanked so no stale change
            // figure remains.
            string top = Localize.Text(Res.Pos.TOTAL_DISPLAY_LBL, Currency.ToCurrencyNoSymbolString(request.PendingAmount));
            display.Display(top, "");
        }

        void DisplaySale(Bus.Sales.Tickets.DTOs.SaleDTO sale)
        {
            string t = Localize.Text(Res.Pos.TOTAL_DISPLAY_LBL, Currency.ToCurrencyNoSymbolString(sale.NetAmount));
            // The bottom line holds two values, the amount paid and the change owed.
            string b = Localize.Text(Res.Pos.CHANGE_DISPLAY_LBL,
                Currency.ToCurrencyNoSymbolString(sale.PaidAmount), Currency.ToCurrencyNoSymbolString(sale.ChangeAmount));
            display.Display(t, b);
        }

        void DisplayLineAdded(AddTicketLineRequest request, AddTicketLineResponse response)
        {
            string quantity = request.Quantity.ToString();
            string productPrice = Currency.ToCurrencyNoSymbolString(request.Product.Price);
            // The name width is what remains of the display line after the quantity, the " x " and
            // " " separators and the price. For example, with LineLength 20, quantity "2" and
            // price "3.50", the name gets 20 - (1 + 3 + 1 + 4) = 11.
            string productName = request.Product.Name.PadToLength(display.LineLength - (quantity.Length + " x ".Length + " ".Length + productPrice.Length));

            string line = Localize.Text(Res.Pos.ADDED_LINE_DISPLAY_LBL, quantity, productName, productPrice);
            // The second line shows the ticket's pending amount after the line was added, not the
            // line's price.
            string total = Localize.Text(Res.Pos.TOTAL_DISPLAY_LBL, Currency.ToCurrencyNoSymbolString(response.Ticket.PendingAmount));

            display.Display(line, total);
        }

        #endregion
    }
}
