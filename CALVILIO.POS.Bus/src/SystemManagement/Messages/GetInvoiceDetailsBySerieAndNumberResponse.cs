/*
 * Response message wrapping one InvoiceDetailsDTO in Details; the constructor creates a fresh
 * instance so Details is not null on a newly built response.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetInvoiceDetailsBySerieAndNumberResponse : AbstractMessage
{
    public GetInvoiceDetailsBySerieAndNumberResponse()
    {
        Details = new InvoiceDetailsDTO();
    }
    
    public InvoiceDetailsDTO Details { get; set; }
}
