/*
 * Describes one invoice in a list. It holds the number and series, dates, type, links to a refund
 * source and a related invoice, and gross, net, tax and surcharge amounts with their service
 * charge counterparts. It also holds customer details, point of sale, user, location, payment
 * methods, two data flags, the tip, the ticket and the table companions. One constructor takes
 * every value positionally, and the parameterless one sets zeros, empty strings, nulls and fixed
 * enum defaults.
 */
using CALVILIO.POS.Common.Documents;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InvoiceInListDTO
    {
        /// <summary>
        /// Copies each argument into its property with no checks. There are long runs of the same
        /// type, such as the eight decimal amounts after relatedNumber and the string customer
        /// fields. Swapped arguments therefore compile without error, so callers must follow this
        /// order exactly.
        /// </summary>
        public InvoiceInListDTO(int id, string serie, int number, DateTime businessDay, DateTime creationDate, DocumentType type, int? refundSource, int? relatedInvoiceId, string relatedSerie, int? relatedNumber, decimal grossAmount, 
                                decimal netAmount, decimal taxAmount, decimal surchageAmount, decimal serviceChargeGrossAmount, decimal serviceChargeNetAmount, decimal serviceChargeTaxAmount, decimal serviceChargeSurchargeAmount, 
                                InvoiceContentType contentType, int customerId, string customerFiscalName, string customerBusinessName, string customerCif, string customerAccountCode, string customerCountryCode,
                                string customerStreet, string customerCity, string customerZipCode, string customerRegion, int posId, string pos, string user, string saleCenter, string saleLocation, string paymentMethods, bool isForTraining, string workplace, bool hasTicketBAIData, bool hasVerifactuData, decimal tipAmount, int? ticketId, int? tableCompanions)
        {
            Id = id;
            Serie = serie;
            Number = number;
            BusinessDay = businessDay;
            CreationDate = creationDate;
            Type = type;
            // Casts the nullable int to the nullable RefundSource enum. Null stays null, and a
            // value such as 1 becomes (RefundSource)1. C# does not check that the number is a
            // defined member, so any int is stored.
            RefundSource = refundSource is null ? null : (RefundSource?)refundSource;
            RelatedInvoiceId = relatedInvoiceId;
            RelatedSerie = relatedSerie;
            RelatedNumber = relatedNumber;
            GrossAmount = grossAmount;
            NetAmount = netAmount;
            TaxAmount = taxAmount;
            SurchageAmount = surchageAmount;
            ServiceChargeGrossAmount = serviceChargeGrossAmount;
            ServiceChargeNetAmount = serviceChargeNetAmount;
            ServiceChargeTaxAmount = serviceChargeTaxAmount;
            ServiceChargeSurchargeAmount = serviceChargeSurchargeAmount;
            ContentType = contentType;
            CustomerId = customerId;
            CustomerFiscalName = customerFiscalName;
            CustomerBusinessName = customerBusinessName;
            CustomerCif = customerCif;
            CustomerAccountCode = customerAccountCode;
            CustomerCountryCode = customerCountryCode;
            CustomerStreet = customerStreet;
            CustomerCity = customerCity;
            CustomerZipCode = customerZipCode;
            CustomerRegion = customerRegion;
            PosId = posId; 
            Pos = pos;
            User = user;
            SaleCenter = saleCenter;
            SaleLocation = saleLocation;
            PaymentMethods = paymentMethods;
            IsForTraining = isForTraining;
            Workplace = workplace;
            HasTicketBAIData = hasTicketBAIData;
            HasVerifactuData = hasVerifactuData;
            TipAmount = tipAmount;
            TicketId = ticketId;
            TableCompanions = tableCompanions;
        }

        /// <summary>
        /// Dates start at DateTime.MinValue, Type at StandardInvoice and ContentType at
        /// SingleTicket. RelatedInvoiceId, TipAmount and TableCompanions are not assigned here and
        /// keep their defaults: null, 0 and null.
        /// </summary>
        public InvoiceInListDTO()
        {
            Id = 0;
            Serie = "";
            Number = 0;
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MinValue;
            Type = DocumentType.StandardInvoice;
            RefundSource = null;
            // RelatedSerie starts null, unlike most strings here, which start empty, so readers
            // must check it for null.
            RelatedSerie = null;
            RelatedNumber = null;
            GrossAmount = decimal.Zero;
            NetAmount = decimal.Zero;
            TaxAmount = decimal.Zero;
            SurchageAmount = decimal.Zero;
            Pos = "";
            User = "";
            SaleCenter = "";
            SaleLocation = "";
            PaymentMethods = "";
            CustomerId = 0;
            CustomerCif = "";
            CustomerFiscalName = "";
            CustomerStreet = "";
            CustomerCity = "";
            CustomerZipCode = "";
            CustomerRegion = "";
            CustomerAccountCode = "";
            CustomerCountryCode = "";
            CustomerBusinessName = string.Empty;
            PosId = 0;
            IsForTraining = false;
            Workplace = "";
            ServiceChargeGrossAmount = decimal.Zero;
            ServiceChargeNetAmount = decimal.Zero;
            ServiceChargeTaxAmount = decimal.Zero;
            ServiceChargeSurchargeAmount = decimal.Zero;
            ContentType = InvoiceContentType.SingleTicket;
            HasTicketBAIData = false;
            HasVerifactuData = false;
            TicketId = null;
        }
        
        public int Id { get; set; }

        public string Serie { get; set; }

        public int Number { get; set; }

        public DateTime BusinessDay { get; set; }

        public DateTime CreationDate { get; set; }

        public DocumentType Type { get; set; }

        /// <summary>
        /// Null on a default instance, and whenever the full constructor receives a null
        /// refundSource.
        /// </summary>
        public RefundSource? RefundSource { get; set; }

        public int? RelatedInvoiceId { get; set; }

        public string RelatedSerie { get; set; }

        /// <summary>
        /// RelatedInvoiceId, RelatedSerie and RelatedNumber are separate values. Nothing here keeps
        /// them consistent, so one may be set while another is null.
        /// </summary>
        public int? RelatedNumber { get; set; }

        public decimal GrossAmount { get; set; }

        public decimal NetAmount { get; set; }

        public decimal TaxAmount { get; set; }

        public decimal SurchageAmount { get; set; }

        public string CustomerFiscalName { get; set; }
        
        public string CustomerCif { get; set; }

        public string Pos { get; set; }

        public string User { get; set; }

        public string SaleCenter { get; set; }

        public string SaleLocation { get; set; }

        public string PaymentMethods { get; set; }

        public int CustomerId { get; set; }

        public int PosId { get; set; }

        public bool IsForTraining { get; set; }

        public string Workplace { get; set; }

        public string CustomerAccountCode { get; set; }

        public string CustomerBusinessName { get; set; }

        public decimal ServiceChargeGrossAmount { get; set; }

        public decimal ServiceChargeNetAmount { get; set; }

        public decimal ServiceChargeTaxAmount { get; set; }

        public decimal ServiceChargeSurchargeAmount { get; set; }

        public InvoiceContentType ContentType { get; set; }

        /// <summary>
        /// Two independent flags set only through the constructor or directly; the class does not
        /// derive them from other fields.
        /// </summary>
        public bool HasTicketBAIData { get; set; }
        
        public bool HasVerifactuData { get; set; }

        public string CustomerStreet { get; set; }

        public string CustomerCity { get; set; }

        public string CustomerZipCode { get; set; }

        public string CustomerRegion { get; set; }

        public decimal TipAmount { get; set; }
        
        /// <summary>
        /// TicketId is nullable, while PosId and CustomerId are plain ints that hold 0 on a default
        /// instance.
        /// </summary>
        public int? TicketId { get; set; }
        
        public string CustomerCountryCode { get; set; }
        
        /// <summary>
        /// Null on a default instance; the full constructor stores whatever int? it is given.
        /// </summary>
        public int? TableCompanions { get; set; }
    }
}
