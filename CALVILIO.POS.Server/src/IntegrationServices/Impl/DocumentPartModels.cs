using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Buyer of a ticket, delivery note, sales order or invoice. CountryCode and AccountCode may be
    /// left out; an absent country keeps the stored customer's.
    /// </summary>
    public class CustomerInDocumentModel
    {
        public int Id { get; set; }
        public string FiscalName { get; set; }
        public string Cif { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string ZipCode { get; set; }
        public bool ApplySurcharge { get; set; }
        public XOptional<string> CountryCode { get; set; }
        public XOptional<string> AccountCode { get; set; }
    }
    public class DeliveryAddressModel
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string ZipCode { get; set; }
    }
    /// <summary>
    /// Totals of a document; on import each tax line is checked against the calculated one and the
    /// differences become a tax adjustment.
    /// </summary>
    public class DocumentTotalsModel
    {
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public decimal VatAmount { get; set; }
        [SerializeAsArray(ElementName = "Tax")]
        public DocumentTaxModel[] Taxes { get; set; }
    }
    public class DocumentTaxModel
    {
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal VatAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
    }
    /// <summary>
    /// Suggested tip of a ticket; Percentage is on a 0 to 100 scale.
    /// </summary>
    public class TicketSuggestedTipModel
    {
        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public bool ApplyToVatIncluded { get; set; }
        public decimal Percentage { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
    }
    /// <summary>
    /// Service charge of a ticket; the amounts are written on export and not read on import.
    /// </summary>
    public class ServiceChargeModel
    {
        public int VatId { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
        public bool ApplyToVatIncluded { get; set; }
        public decimal Rate { get; set; }
        public bool IgnoreTicketDiscounts { get; set; }
        public XOptional<decimal> GrossAmount { get; set; }
        public XOptional<decimal> NetAmount { get; set; }
        public XOptional<decimal> SurchargeAmount { get; set; }
        public XOptional<decimal> VatAmount { get; set; }
    }
}
