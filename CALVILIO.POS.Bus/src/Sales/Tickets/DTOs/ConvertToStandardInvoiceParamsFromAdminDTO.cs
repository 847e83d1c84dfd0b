/*
 * Carries a buyer, a POS id and a business day. Only Customer is preset, so PosId stays 0 and
 * BusinessDay stays DateTime.MinValue until assigned.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ConvertToStandardInvoiceParamsFromAdminDTO
    {
        public ConvertToStandardInvoiceParamsFromAdminDTO()
        {
            Customer = new BuyerCustomerDTO();
        }

        public BuyerCustomerDTO Customer { get; set; }
        public int PosId { get; set; }
        public DateTime BusinessDay { get; set; }
    }
}
