namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Encodes document ids into the barcodes printed on documents. <see cref="EntityType"/> names
    /// the kind of document an id or a global id belongs to.
    /// </summary>
    public static partial class BarcodeEncoder
    {
        public enum EntityType
        {
            Ticket,
            Invoice,
            GiftInvoice,
            Cancellation,
            CID,
            DeliveryNote,
            DELIVERY_NOTE,
            DocumentNumber,
            SalesOrder,
            Payment
        }
    }
}
