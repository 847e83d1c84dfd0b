/*
 * Groups one sales order row with its print previews and audit events; the constructor starts with
 * a blank order and empty arrays, so a new instance has no null members.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SalesOrderDetailsDTO
    {
        public SalesOrderDetailsDTO()
        {
            SalesOrder = new SalesOrderInListDTO();
            Previews = new PrintPreviewDTO[] {};
            AuditEvents = new AuditEventDTO[] { };
        }

        public SalesOrderInListDTO SalesOrder { get; set; }
        
        public PrintPreviewDTO[] Previews { get; set; }

        public AuditEventDTO[] AuditEvents { get; set; }
    }
}
