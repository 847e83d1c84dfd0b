/*
 * Bundles one invoice's list row with its print previews and audit events; the invoice starts as
 * an empty row and both arrays start empty.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InvoiceDetailsDTO
    {
        public InvoiceDetailsDTO()
        {
            Invoice = new InvoiceInListDTO();
            Previews = [];
            AuditEvents = [];
        }

        public InvoiceInListDTO Invoice { get; set; }

        public PrintPreviewDTO[] Previews { get; set; }

        public AuditEventDTO[] AuditEvents { get; set; }
    }
}
