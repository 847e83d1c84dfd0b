/*
 * Describes one line of a delivery note and repeats the note's header data (series, number, POS,
 * customer, invoice) on each line. Alongside it sit the line's own product, quantity, prices,
 * discounts, tax rates and amounts, plus the ticket-wide discounts.
 */
using System;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DeliveryNoteLineDetailsDTO
    {


        /// <summary>
        /// Every field starts at a neutral value. The nullable invoice fields start null while
        /// InvoiceSerie starts empty, so a missing invoice shows as null in InvoiceId,
        /// InvoiceNumber and both invoice dates but as an empty string in the series.
        /// </summary>
        public DeliveryNoteLineDetailsDTO() {
            DeliveryNoteId= 0;
            BusinessDay = DateTime.MinValue;            
            Serie = String.Empty;
            Number= 0;
            Pos = String.Empty;
            SaleCenter= String.Empty;
            SaleLocation= String.Empty;
            DeliveryNoteCreationDate = DateTime.MinValue;
            CustomerFiscalName = String.Empty;
            CustomerCif = String.Empty;
            Frozen = false;
            InvoiceId = null;
            InvoiceSerie= String.Empty;
            InvoiceNumber= null;
            InvoiceBusinessDay =null;
            InvoiceCreationDate =null;
            UserName= String.Empty;
            // LineType starts at SoldProductType.Standard and IsLine at true, the only field set
            // to true, so a fresh instance reads as a standard line.
            LineType= SoldProductType.Standard;
            IsLine = true;
            SaleFormat = String.Empty;
            Quantity=0;
            CostPrice=0;
            ProductPrice= 0;
            // Line-level DiscountPercentage and CashDiscount are kept apart from
            // TicketDiscountPercentage and TicketCashDiscount. All four start at 0, and nothing
            // here combines them into the amounts.
            DiscountPercentage= 0;
            CashDiscount=0;
            OfferCode= String.Empty;
            DiscountCode= String.Empty;
            VatPercentage=0;
            SurchargePercentage= 0;
            // GrossAmount and NetAmount are stored values; this class does not compute them from
            // Quantity, ProductPrice, discounts or tax percentages.
            GrossAmount= 0;
            NetAmount= 0;
            Workplace= String.Empty;
            MajorGroup= String.Empty;
            Family= String.Empty;
            TicketCashDiscount=0;
            TicketDiscountPercentage=0;
            CustomerCity = "";
            CustomerRegion  = "";
            CustomerStreet = "";
            CustomerZipCode = "";
            CustomerAccountCode = "";
            CustomerCountryCode = "";
        }
    
        public int DeliveryNoteId { get; set; }
        public DateTime BusinessDay { get; set; }        
        public string Serie { get; set; }
        public int Number { get; set; }
        public string Pos { get; set; }
        public string SaleCenter { get; set; } 
        public string SaleLocation { get; set; }
        public DateTime DeliveryNoteCreationDate { get; set; }
        public string CustomerFiscalName { get; set; }
        public string CustomerCif { get; set; }
        public bool Frozen { get; set; }
        public int? InvoiceId { get; set; }
        public string InvoiceSerie { get; set; }
        public int? InvoiceNumber { get; set; }
        public DateTime? InvoiceBusinessDay { get; set; }
        public DateTime? InvoiceCreationDate { get; set; }
        public string UserName { get; set; }
        public SoldProductType LineType { get; set; }

        public bool IsLine { get; set; }
        public string SaleFormat { get; set; }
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
        public decimal TicketCashDiscount { get; set; }
        public decimal TicketDiscountPercentage { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerRegion { get; set; }
        public string CustomerStreet { get; set; }
        public string CustomerZipCode { get; set; }
        public string CustomerAccountCode { get; set; }
        public string CustomerCountryCode { get; set; }
    }
}
