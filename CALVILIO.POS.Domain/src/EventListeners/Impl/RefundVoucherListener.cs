/*
 * Prints a refund voucher when a document payment uses a refund-voucher method. It reacts to seven
 * domain events: invoice creation and payment change, sales order and delivery note creation and
 * payment addition, and ticket payment addition. Each Notify handler picks the relevant payment
 * set from its event and passes it to PrintRefundVoucher, together with the event profile and the
 * originating POS. PrintRefundVoucher decides whether a voucher is due and for how much. A printer
 * failure becomes a PrinterFailedEvent instead of being thrown back to whoever raised the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;


namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class RefundVoucherListener : 
        IDomainEventListener<InvoiceCreatedEvent>,
        IDomainEventListener<InvoicePaymentChangedEvent>,
        IDomainEventListener<SalesOrderCreatedEvent>,
        IDomainEventListener<SalesOrderPaymentAddedEvent>,
        IDomainEventListener<DeliveryNoteCreatedEvent>,
        IDomainEventListener<DeliveryNotePaymentAddedEvent>,
        IDomainEventListener<TicketPaymentAddedEvent>
    {
        private readonly IRefundVoucherPrintingService printingService;

        public RefundVoucherListener(IRefundVoucherPrintingService printingService)
        {
            this.printingService = printingService;
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            // Invoices whose refund comes from a sales order print nothing here.
            if (args.Invoice.RefundSource == RefundSource.SalesOrder) return;
            // A standard, non-refund invoice whose related invoice is basic prints nothing. Any
            // other invoice passes its closing payments on.
            if (!(args.Invoice.Type.IsStandard() && args.Invoice.RelatedInvoice != null && args.Invoice.RelatedInvoice.Type.IsBasic() && !args.Invoice.Type.IsRefund()))
                this.PrintRefundVoucher(args.Profile, args.OriginPos, args.Invoice.ClosingPayments);
        }
        public void Notify(InvoicePaymentChangedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.Invoice.ClosingPayments);
        }
        public void Notify(SalesOrderCreatedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.CreationPayments);
        }
        public void Notify(SalesOrderPaymentAddedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.NewPayments);
        }
        public void Notify(DeliveryNoteCreatedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.CreationPayments);
        }
        public void Notify(DeliveryNotePaymentAddedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.NewPayments);
        }
        public void Notify(TicketPaymentAddedEvent args)
        {
            this.PrintRefundVoucher(args.Profile, args.OriginPos, args.NewPayments);
        }

        /// <summary>
        /// Events raised under the IntegrationServices profile never print, and only refund-voucher
        /// payments are considered. If any exception other than PrintException occurs, it still
        /// reaches the caller.
        /// </summary>
        private void PrintRefundVoucher(DomainEventProfile profile, PosBase pos, IEnumerable<DocumentPayment> payments)
        {
            try
            {
                if (profile == DomainEventProfile.IntegrationServices)
                {
                    return;
                }
                DocumentPayment[] refundVoucherPayments = payments.Where(x => x.Method.IsRefundVoucher).ToArray();
                if (!refundVoucherPayments.Any())
                {
                    return;
                }

                // When no voucher payment is negative, the voucher covers the summed change.
                // Example: paid 50 with change 10 and paid 20 with change 0 give a voucher of 10.
                // A change total of zero prints nothing.
                bool allPaidAmountNotNegative = refundVoucherPayments.All(x => x.PaidAmount >= 0);
                if (allPaidAmountNotNegative)
                {
                    decimal changeAmount = refundVoucherPayments.Sum(x => x.ChangeAmount);
                    if (changeAmount > 0)
                    {
                        // The voucher name comes from the first voucher payment only, even when
                        // several payments are summed.
                        printingService.Print(pos, new RefundVoucher(refundVoucherPayments.First().Method.Name, changeAmount, SystemTime.NowTruncToSeconds()));
                    }
                } else
                {
                    // This branch runs when at least one voucher payment is negative, and every
                    // voucher payment enters the net, positive ones included. Example: paid -30
                    // and paid 10, both with no change, sum to -20, so a voucher of 20 is printed.
                    decimal invoiceAmount = Math.Abs(refundVoucherPayments.Sum(x => x.PaidAmount - x.ChangeAmount));
                    if (invoiceAmount > 0)
                    {
                        printingService.Print(pos, new RefundVoucher(refundVoucherPayments.First().Method.Name, invoiceAmount, SystemTime.NowTruncToSeconds()));
                    }
                }
            }
            catch (PrintException printException)
            {
                // The print failure is reported as a domain event, so the document operation that
                // triggered printing is not interrupted.
                DomainEvents.Raise(new PrinterFailedEvent(printException.Message));
            }
        }
    }
}
