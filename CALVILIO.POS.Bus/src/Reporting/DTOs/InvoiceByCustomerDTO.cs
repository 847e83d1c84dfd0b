/*
 * Holds one invoice row for a customer: the customer's name, Cif and type, the document's serie,
 * number, business day and DocumentType, and gross, net, tax and surcharge amounts. Every field
 * starts at zero or an empty string.
 */
using System;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvoiceByCustomerDTO
    {
        public InvoiceByCustomerDTO()
        {
            BusinessDay = DateTime.MinValue;
            TaxAmount = decimal.Zero;
            CustomerCif = "";
            CustomerName = "";
            Serie = "";
            Number = 0;
            NetAmount = decimal.Zero;
            TaxAmount = decimal.Zero;
            GrossAmount = decimal.Zero;
            SurchargeAmount = decimal.Zero;
            CustomerType = "";
            // Type starts at default(DocumentType), which is the enum's zero value, whichever
            // member that is.
            Type = default(DocumentType);
        }

        public string CustomerName { get; set; }
        public string CustomerCif { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public DateTime BusinessDay { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public DocumentType Type { get; set; }
        public string CustomerType { get; set; }
    }
}
