/*
 * Pairs an invoice summary with a status; a new instance starts Pending and holds a new, non-null
 * invoice object.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class VerifactuDataDTO
    {
        public VerifactuDataDTO()
        {
            Status = VerifactuDataInvoiceStatus.Pending;
            Invoice = new InvoiceInListDTO();
        }

        public VerifactuDataInvoiceStatus Status { get; set; }

        public InvoiceInListDTO Invoice { get; set; }
    }
}
