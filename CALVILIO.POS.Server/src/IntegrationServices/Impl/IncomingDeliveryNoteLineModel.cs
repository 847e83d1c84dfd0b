/*
 * Holds one line of an imported incoming delivery note: the product, quantity, price and
 * discounts. The XOptional members may be absent from the document. DeliveredOrder can link the
 * line to a purchase order line. A lot can be given by id, by number or not at all.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Server.Extensions;
    using CALVILIO.POS.Server.Services;

    public class IncomingDeliveryNoteLineModel
    {
        public int Index { get; set; }
        [SerializeInline]
        public PurchasedProductModel Product { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal DiscountRate { get; set; }
        public decimal CashDiscount { get; set; }
        public XOptional<decimal> TotalAmount { get; set; }
        public XOptional<PurchaseOrderLineReferenceModel> DeliveredOrder { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<int> LotId { get; set; }
        public XOptional<string> LotNumber { get; set; }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
