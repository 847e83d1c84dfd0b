/*
 * Opens the cash drawer of the originating POS when a sale document is created or payments are
 * added, but only if at least one payment uses a method flagged to open the drawer and has a
 * nonzero paid amount. Each Notify overload passes its payments into one of two private routines:
 * one takes a payment sequence, the other an invoice's closing payments. Events with the
 * IntegrationServices profile are ignored. A PrintException thrown while opening is raised as a
 * PrinterFailedEvent instead of propagating.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.EventListeners.Impl {
    public class CashdrawerListener : IDomainEventListener<InvoiceCreatedEvent>, IDomainEventListener<SalesOrderCreatedEvent>,
        IDomainEventListener<SalesOrderPaymentAddedEvent>, IDomainEventListener<DeliveryNoteCreatedEvent>,
        IDomainEventListener<DeliveryNotePaymentAddedEvent>, IDomainEventListener<TicketPaymentAddedEvent>
    {
        /// <summary>
        /// Handed to PosBase.OpenCashdrawer; the listener does not call it directly.
        /// </summary>
        private readonly ICashdrawerService service;

        public CashdrawerListener(ICashdrawerService service)
        {
            this.service = service;
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            OpenCashdrawer(args.Profile, args.OriginPos, args.Invoice, args.OpenCashDrawer);
        }

        public void Notify(SalesOrderCreatedEvent args)
        {
            var order = args.SalesOrder;
            var pos = args.OriginPos;

            OpenCashDrawer(args.Profile, pos, order);
        }

        public void Notify(DeliveryNoteCreatedEvent args)
        {
            var note = args.DeliveryNote;
            var pos = args.OriginPos;

            OpenCashDrawer(args.Profile, pos, note);
        }
        
        public void Notify(SalesOrderPaymentAddedEvent args)
        {
            // Payment-added events always ask for the drawer, so only the payment check below
            // decides.
            OpenCashDrawer(args.Profile, args.OriginPos, args.NewPayments, true);
        }

        public void Notify(DeliveryNotePaymentAddedEvent args)
        {
            OpenCashDrawer(args.Profile, args.OriginPos, args.NewPayments, true);
        }

        public void Notify(TicketPaymentAddedEvent args)
        {
            // Table payments pass false, so they never open the drawer.
            OpenCashDrawer(args.Profile, args.OriginPos, args.NewPayments, !args.IsTablePayment);
        }

        /// <summary>
        /// Checks run in order: profile, then flag, then payments. Any stops at the first match. A
        /// negative PaidAmount also counts because the test is != 0. Example: a cash payment of 0
        /// and a payment of 20 whose method has OpenCashDrawer false leave the drawer shut.
        /// </summary>
        private void OpenCashDrawer(DomainEventProfile profile, PosBase pos, IEnumerable<DocumentPayment> payments, bool openCashDrawer)
        {
            if (profile == DomainEventProfile.IntegrationServices)
            {
                return;
            }

            if (openCashDrawer == false)
            {
                return;
            }

            try
            {   var paymentsToAdd = payments.Any(paymentType =>
                    paymentType.Method.OpenCashDrawer && paymentType.PaidAmount != 0);
                if (paymentsToAdd)
                    pos.OpenCashdrawer(service);
                
            }
            catch (PrintException ex)
            {
                DomainEvents.Raise(new PrinterFailedEvent(ex.Message));
            }
        }

        private void OpenCashDrawer(DomainEventProfile profile, PosBase pos, DeliveryNote note)
        {
            // Only payments whose Date equals the note's CreationDate count. Payments with any
            // other date are ignored here.
            OpenCashDrawer(profile, pos, note.Payments.Where(x => Equals(x.Date, note.CreationDate)), true);
        }

        private void OpenCashDrawer(DomainEventProfile profile, PosBase pos, SalesOrder order)
        {
            OpenCashDrawer(profile, pos, order.Payments.Where(x => Equals(x.Date, order.Date)), true);
        }

        private void OpenCashdrawer(DomainEventProfile profile, PosBase pos, Invoice invoice, bool openCashDrawer)
        {
            if (profile == DomainEventProfile.IntegrationServices)
            {
                return;
            }

            try
            {
                // The flag is tested first, so ClosingPayments is not enumerated when it is false.
                if (openCashDrawer && invoice.ClosingPayments.Any(x => x.Method.OpenCashDrawer && x.PaidAmount != 0))
                {
                    pos.OpenCashdrawer(service);
                }
            }
            catch (PrintException ex)
            {
                DomainEvents.Raise(new PrinterFailedEvent(ex.Message));
            }
        }
    }
}
