/*
 * Carries the business day and creation date for invoicing a SmartMenu order, which default to
 * DateTime.MinValue and DateTime.MaxValue.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class InvoiceParamsFromSmartMenuOrderDTO
    {
        public InvoiceParamsFromSmartMenuOrderDTO()
        {
            BusinessDay = DateTime.MinValue;
            CreationDate = DateTime.MaxValue;
        }

        public DateTime BusinessDay { get; set; }
        public DateTime CreationDate { get; set; }
    }
}
