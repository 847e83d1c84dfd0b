/*
 * Submits external info for document events: creation of invoices, delivery notes and sales
 * orders, deletion of delivery notes and sales orders, and cancellation of sales orders.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services
{
    public interface IDocumentExternalInfoService
    {
        void SubmitCreation(Invoice invoice);
        void SubmitCreation(DeliveryNote deliveryNote);
        void SubmitDeletion(DeliveryNote deliveryNote);

        void SubmitCreation(SalesOrder salesOrder);
        void SubmitDeletion(SalesOrder salesOrder);
        void SubmitCancellation(SalesOrder salesOrder);
    }
}
