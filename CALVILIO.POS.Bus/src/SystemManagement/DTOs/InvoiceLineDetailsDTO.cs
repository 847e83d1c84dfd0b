/*
 * Holds one flattened row of invoice data: the invoice header, the customer's fiscal and address
 * data, the sale format and pricing of a single line, and the product's tax and classification
 * fields. The full constructor copies each argument into its property unchanged, apart from
 * converting the refund source. The parameterless constructor fills every non-nullable field with
 * an empty or zero default. No member computes or checks any value, so amounts, percentages and
 * codes arrive exactly as the caller supplies them.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using System;
using global::CALVILIO.POS.Common.Documents;
using global::CALVILIO.POS.Common.Ordering;

public class InvoiceLineDetailsDTO
{
    // Invoice header fields
    public InvoiceLineDetailsDTO(
        int invoiceId, DateTime businessDay, string serie, int number, int? refundSource, string relatedSerie,
        int? relatedNumber, int posId, string pos, string saleCenter, string saleLocation, DateTime invoiceCreationDate,
        DocumentType invoiceType, string customerCif, string customerFiscalName, string customerCity, string customerRegion,
        string customerStreet, string customerZipCode, string customerAccountCode, string customerCountryCode,
        string user, SoldProductType lineType, bool isLine,
        // Sale format
        int saleFormatId, string saleFormatName, decimal quantity, decimal costPrice, decimal productPrice,
        decimal discountPercentage, decimal cashDiscount, string offerCode, string discountCode,
        // Product fields
        decimal vatPercentage, decimal surchargePercentage, decimal grossAmount, decimal netAmount,
        string workplace, string majorGroup, string family,
        decimal ticketCashDiscount, decimal ticketDiscountPercentage)
    {
        // Assignments follow the parameter order one to one, and no argument is validated, trimmed
        // or defaulted here.
        this.InvoiceId = invoiceId;
        this.BusinessDay = businessDay;
        this.Serie = serie;
        this.Number = number;
        // The nullable int is cast straight to the nullable enum. Null stays null, and any other
        // integer is kept even if it matches no named RefundSource member, because C# enum casts
        // do not range-check.
        this.RefundSource = (RefundSource?)refundSource;
        this.RelatedSerie = relatedSerie;
        this.RelatedNumber = relatedNumber;
        this.PosId = posId;
        this.Pos = pos;
        this.SaleCenter = saleCenter;
        this.SaleLocation = saleLocation;
        this.InvoiceCreationDate = invoiceCreationDate;
        this.InvoiceType = invoiceType;
        this.CustomerCif = customerCif;
        this.CustomerFiscalName = customerFiscalName;
        this.CustomerCity = customerCity;
        this.CustomerRegion = customerRegion;
        this.CustomerStreet = customerStreet;
        this.CustomerZipCode = customerZipCode;
        this.CustomerAccountCode = customerAccountCode;
        this.CustomerCountryCode = customerCountryCode;
        this.User = user;
        this.LineType = lineType;
        this.IsLine = isLine;
        this.SaleFormatId = saleFormatId;
        this.SaleFormatName = saleFormatName;
        this.Quantity = quantity;
        this.CostPrice = costPrice;
        this.ProductPrice = productPrice;
        this.DiscountPercentage = discountPercentage;
        this.CashDiscount = cashDiscount;
        this.OfferCode = offerCode;
        this.DiscountCode = discountCode;
        this.VatPercentage = vatPercentage;
        this.SurchargePercentage = surchargePercentage;
        this.GrossAmount = grossAmount;
        this.NetAmount = netAmount;
        this.Workplace = workplace;
        this.MajorGroup = majorGroup;
        this.Family = family;
        this.TicketCashDiscount = ticketCashDiscount;
        this.TicketDiscountPercentage = ticketDiscountPercentage;
    }

    /// <summary>
    /// Leaves RefundSource, RelatedSerie and RelatedNumber unset, so they stay null on a default
    /// instance. Every other string starts empty rather than null, and every number starts at zero.
    /// </summary>
    public InvoiceLineDetailsDTO()
    {
        // Invoice header fields initialized
        this.InvoiceId = 0;
        // DateTime.MinValue is the "no date yet" value for both BusinessDay and
        // InvoiceCreationDate, so callers must treat it as unset rather than as a real day.
        this.BusinessDay = DateTime.MinValue;
        this.Serie = string.Empty;
        this.Number = 0;
        this.PosId = 0;
        this.Pos = string.Empty;
        this.SaleCenter = string.Empty;
        this.SaleLocation = string.Empty;
        this.InvoiceCreationDate = DateTime.MinValue;
        this.InvoiceType = DocumentType.BasicInvoice; // Default value
        this.CustomerFiscalName = string.Empty;
        this.CustomerCif = string.Empty;
        this.User = string.Empty;
        this.LineType = SoldProductType.Standard; // Default value
        // A default instance counts as a line (true), not the other kind of row this flag
        // separates.
        this.IsLine = true; // Default value
        this.SaleFormatId = 0;
        this.SaleFormatName = string.Empty;
        this.Quantity = 0m;
        this.CostPrice = 0m;
        this.ProductPrice = 0m;
        this.DiscountPercentage = 0m;
        this.CashDiscount = 0m;
        this.OfferCode = string.Empty;
        this.DiscountCode = string.Empty;
        this.VatPercentage = 0m;
        this.SurchargePercentage = 0m;
        this.GrossAmount = 0m;
        this.NetAmount = 0m;
        this.Workplace = string.Empty;
        this.MajorGroup = string.Empty;
        this.Family = string.Empty;
        this.TicketCashDiscount = 0m;
        this.TicketDiscountPercentage = 0m;
        // The customer address fields are set last but end in the same state as the other strings:
        // empty, never null, after this constructor.
        this.CustomerCity = "";
        this.CustomerRegion = "";
        this.CustomerStreet = "";
        this.CustomerZipCode = "";
        this.CustomerAccountCode = "";
        this.CustomerCountryCode = "";
    }

    public int InvoiceId { get; set; }
    public DateTime BusinessDay { get; set; }
    public string Serie { get; set; }
    public int Number { get; set; }
    /// <summary>
    /// Only these three header fields are nullable, which lets a row carry no refund origin and no
    /// related serie or number.
    /// </summary>
    public RefundSource? RefundSource { get; set; }
    public string? RelatedSerie { get; set; }
    public int? RelatedNumber { get; set; }
    public int PosId { get; set; }
    public string Pos { get; set; }
    public string SaleCenter { get; set; }
    public string SaleLocation { get; set; }
    public DateTime InvoiceCreationDate { get; set; }
    public DocumentType InvoiceType { get; set; }
    public string CustomerCif { get; set; }
    public string CustomerFiscalName { get; set; }
    public string CustomerCity { get; set; }
    public string CustomerRegion { get; set; }
    public string CustomerStreet { get; set; }
    public string CustomerZipCode { get; set; }
    public string CustomerAccountCode { get; set; }
    public string CustomerCountryCode { get; set; }
    public string User { get; set; }
    public SoldProductType LineType { get; set; }
    public bool IsLine { get; set; }
    public int SaleFormatId { get; set; }
    public string SaleFormatName { get; set; }
    /// <summary>
    /// The quantity, prices, discounts and amounts are stored independently, and nothing in this
    /// class derives GrossAmount or NetAmount from them.
    /// </summary>
    public decimal Quantity { get; set; }
    public decimal CostPrice { get; set; }
    public decimal ProductPrice { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public string OfferCode { get; set; }
    public string DiscountCode { get; set; }
    public decimal VatPercentage { get; set; }
    public decimal SurchargePercentage { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal NetAmount { get; set; }
    public string Workplace { get; set; }
    public string MajorGroup { get; set; }
    public string Family { get; set; }
    /// <summary>
    /// The ticket-level discounts are kept apart from the line's DiscountPercentage and
    /// CashDiscount, and nothing here combines the two.
    /// </summary>
    public decimal TicketCashDiscount { get; set; }
    public decimal TicketDiscountPercentage { get; set; }
}
