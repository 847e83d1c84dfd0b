/*
 * Holds a sales row for one payment method and business day, with an invoice count, gross and net
 * totals, and the paid amount. The constructor sets every field to zero, an empty string or
 * DateTime.MinValue.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PaymentMethodSalesDTO
    {
        public PaymentMethodSalesDTO()
        {
            BusinessDay = DateTime.MinValue;
            InvoiceCount = 0;
            TotalGrossAmount = decimal.Zero;
            TotalNetAmount = decimal.Zero;
            PaymentMethod = string.Empty;
            PaidAmount = decimal.Zero;
        }

        public DateTime BusinessDay { get; set; }
        public int InvoiceCount { get; set; }
        public decimal TotalGrossAmount { get; set; }
        public decimal TotalNetAmount { get; set; }
        public string PaymentMethod { get; set; }
        public decimal PaidAmount { get; set; }
    }
}
