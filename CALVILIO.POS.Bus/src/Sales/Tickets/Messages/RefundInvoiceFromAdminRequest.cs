/*
 * Request message naming an invoice by id, which defaults to 0. It also carries an
 * InvoiceParamsFromAdminDTO that starts as a default instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class RefundInvoiceFromAdminRequest : AbstractMessage
{
    public RefundInvoiceFromAdminRequest()
    {
        InvoiceId = 0;
        Params = new InvoiceParamsFromAdminDTO();
    }

    public int InvoiceId { get; set; }
    public InvoiceParamsFromAdminDTO Params { get; set; }
}
