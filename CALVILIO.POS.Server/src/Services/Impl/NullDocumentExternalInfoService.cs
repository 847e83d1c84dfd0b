/*
 * Implements IDocumentExternalInfoService with no effect: creation, deletion and cancellation
 * submissions for invoices, delivery notes and sales orders are accepted and ignored.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullDocumentExternalInfoService : IDocumentExternalInfoService
    {
        public void SubmitCreation(Invoice invoice) { }

        public void SubmitCreation(DeliveryNote deliveryNote) { }

        public void SubmitDeletion(DeliveryNote deliveryNote) { }

        public void SubmitCreation(SalesOrder salesOrder) { }

        public void SubmitDeletion(SalesOrder salesOrder) { }
        
        public void SubmitCancellation(SalesOrder salesOrder) { }
    }
}
