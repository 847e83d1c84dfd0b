/*
 * Bus request naming a supplier id and an invoice id, both defaulted to 0 by the constructor.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetIncomingDeliveryNotesToInvoiceRequest : AbstractMessage
{
    public GetIncomingDeliveryNotesToInvoiceRequest()
    {
        this.SupplierId = 0;
        this.InvoiceId = 0;
    }

    public int SupplierId { get; set; }
    public int InvoiceId { get; set; }
}
