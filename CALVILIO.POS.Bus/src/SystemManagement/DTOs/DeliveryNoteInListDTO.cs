/*
 * Holds one delivery note as a flat row: identifiers, dates, amounts, origin (POS, user, sale
 * center, location, workplace), customer data spread into separate Customer… fields, and the link
 * to an invoice. The constructor gives each field a neutral start, so a fresh row has no nulls
 * except in its nullable fields.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DeliveryNoteInListDTO
    {
        public DeliveryNoteInListDTO()
        {
            Id = 0;
            Serie = string.Empty;
            Number = 0;
            CustomerDocumentNumber = string.Empty;
            // BusinessDay and CreationDate are non-nullable and start at DateTime.MinValue, while
            // InvoiceDate and FrozenDate are nullable and start null.
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MinValue;
            // The invoice link uses mixed defaults: InvoiceDate is null, but InvoiceSerie is empty
            // and InvoiceNumber and InvoiceId are 0. A row with no invoice therefore shows 0 for
            // the invoice id rather than null.
            InvoiceDate = null;
            InvoiceSerie = string.Empty;
            InvoiceNumber = 0;
            InvoiceId = 0; 
            FrozenDate = null;
            GrossAmount = 0;
            NetAmount = 0;
            TaxAmount = 0;
            SurchageAmount = 0;
            Pos = string.Empty;
            User = string.Empty;
            SaleCenter = string.Empty;
            SaleLocation=string.Empty;
            // The customer fields are independent strings that start empty, so a row with
            // CustomerId 0 still carries them as empty texts rather than null.
            CustomerCif = string.Empty;
            CustomerFiscalName = string.Empty;
            CustomerBusinessName = string.Empty;
            CustomerStreet = string.Empty;
            CustomerCity = string.Empty;
            CustomerZipCode = string.Empty;
            CustomerRegion = string.Empty;
            CustomerDiscountRate = 0;
            CustomerPhone = string.Empty;
            CustomerEmail = string.Empty;
            CustomerAccountCode = string.Empty;
            ApplySurcharge = false;
            PrepaidAmount = 0;
            PendingAmount = 0;
            CustomerId = 0;
            TicketType = TicketType.VatIncluded;
            PosId = 0;
            IsForTraining = false;
            Workplace = string.Empty;
            CustomerCountryCode = string.Empty;
            // TableCompanions is the only nullable count and starts null, unlike TicketId, which
            // starts at 0.
            TableCompanions = null;
            TicketId = 0;
        }

        /// <summary>
        /// Id, Number and TicketId are plain ints with no nullable form, so 0 is the only way a
        /// fresh row marks them as unset.
        /// </summary>
        public int Id { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public string CustomerDocumentNumber { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal SurchageAmount { get; set; }
        public string Pos { get; set; }
        public string User { get; set; }
        public string SaleCenter { get; set; }
        public decimal CustomerDiscountRate { get; set; }
        public string CustomerBusinessName { get; set; }
        public string CustomerFiscalName { get; set; }
        public string CustomerCif { get; set; }
        public DateTime? FrozenDate { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerPhone { get; set; }
        public bool ApplySurcharge { get; set; }
        public decimal PrepaidAmount { get; set; }
        public decimal PendingAmount { get; set; }
        public int CustomerId { get; set; }
        public TicketType TicketType { get; set; }
        public int PosId { get; set; }
        public bool IsForTraining { get; set; }
        public string SaleLocation { get; set; }
        public string InvoiceSerie { get; set; }
        public int InvoiceNumber { get; set; }
        public string Workplace { get; set; } 
        public int InvoiceId { get; set; }
        public string CustomerAccountCode { get; set; }
        public string CustomerStreet { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerZipCode { get; set; }
        public string CustomerRegion { get; set; }
        public string CustomerCountryCode { get; set; }
        public int? TableCompanions { get; set; }
        public int TicketId { get; set; }
    }
}
