/*
 * Bus response listing incoming-delivery-note-in-list DTOs, with the Notes array started empty
 * rather than null.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIncomingDeliveryNotesToInvoiceResponse : AbstractMessage
{
    public GetIncomingDeliveryNotesToInvoiceResponse()
    {
        this.Notes = [];
    }

    public IncomingDeliveryNoteInListDTO[] Notes { get; set; }
}
