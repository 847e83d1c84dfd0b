/*
 * Forwards invoice creation, invoice payment changes and sales order delivery-person changes to
 * the delivery person balance service. Refund invoices go to a separate registration call. Unlike
 * the other listeners, none of these handlers checks the event profile.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class DeliveryPersonBalanceListener : IDomainEventListener<InvoiceCreatedEvent>, 
        IDomainEventListener<InvoicePaymentChangedEvent>, IDomainEventListener<SalesOrderDeliveryPersonChangedEvent>
    {
        private readonly IDeliveryPersonBalanceService service;

        public DeliveryPersonBalanceListener(IDeliveryPersonBalanceService service)
        {
            this.service = service;
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            // Refund invoices call only RegisterRefundCreated, never RegisterInvoiceCreated.
            if (args.Invoice.Type.IsRefund())
            {
                service.RegisterRefundCreated(args.Invoice);
                return;
            }

            service.RegisterInvoiceCreated(args.Invoice);
        }

        public void Notify(InvoicePaymentChangedEvent args)
        {
            // Both the current invoice and its closing payments from before the change are passed,
            // so the service can compare old and new payments.
            service.RegisterInvoicePaymentChanged(args.Invoice, args.OriginalClosingPayments);
        }

        public void Notify(SalesOrderDeliveryPersonChangedEvent args)
        {
            service.RegisterDeliveryPersonChanged(args.Order, args.OldDeliveryPerson, args.NewDeliveryPerson);
        }
    }
}
