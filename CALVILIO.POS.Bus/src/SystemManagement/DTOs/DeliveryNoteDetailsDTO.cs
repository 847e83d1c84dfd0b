/*
 * Bundles one delivery note's list row with its print previews and audit events. The constructor
 * creates an empty row and empty arrays, so none of the three starts null.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DeliveryNoteDetailsDTO
    {
        public DeliveryNoteDetailsDTO()
        {
            DeliveryNote = new DeliveryNoteInListDTO();
            Previews = new PrintPreviewDTO[] { };
            AuditEvents = new AuditEventDTO[] { };
        }

        public DeliveryNoteInListDTO DeliveryNote { get; set; }
        public PrintPreviewDTO[] Previews { get; set; }
        public AuditEventDTO[] AuditEvents { get; set; }
    }  
}
