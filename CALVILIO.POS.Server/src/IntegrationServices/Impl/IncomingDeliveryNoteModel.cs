/*
 * Holds the header and lines of one imported incoming delivery note. The importer uses Serie and
 * Number for its error message and to raise the series' LastNumber, and sorts by Date.
 * ProcessedDate can be absent, an explicit null or a date, as with the deletion dates handled in
 * Importer.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.POS.Server.Extensions;
    using System;

    [SerializeAs("IncomingDeliveryNote")]
    public class IncomingDeliveryNoteModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public WarehouseInDocumentModel Warehouse { get; set; }
        public SupplierInDocumentModel Supplier { get; set; }
        public XOptional<string> SupplierDocumentNumber { get; set; }
        [SerializeAsDate]
        public DateTime Date { get; set; }
        [SerializeAsArray(ElementName = "Line")]
        public IncomingDeliveryNoteLineModel[] Lines { get; set; }
        [SerializeAsChild]
        public XOptional<string> Notes { get; set; }
        public XOptional<DiscountsInDocumentModel> Discounts { get; set; }
        public XOptional<DocumentTotalsModel> Totals { get; set; }
        public bool Invoiced { get; set; }
        public XOptional<bool> Confirmed { get; set; }
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
