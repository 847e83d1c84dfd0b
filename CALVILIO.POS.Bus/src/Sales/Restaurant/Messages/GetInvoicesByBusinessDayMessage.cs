/*
 * Request/response pair that lists invoice summaries for a range of business days, optionally
 * including invoices from other points of sale. The response array starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetInvoicesByBusinesssDayRequest : AbstractMessage
{
    public GetInvoicesByBusinesssDayRequest()
    {
        // Both bounds start at DateTime.MinValue and the flag starts at false, so the request
        // holds no meaningful range until they are set.
        FromBusinessDay = DateTime.MinValue;
        ToBusinessDay = DateTime.MinValue;
        IncludeFromOtherPointOfSales = false;
    }

    public DateTime FromBusinessDay { get; set; }
    public DateTime ToBusinessDay { get; set; }
    public bool IncludeFromOtherPointOfSales { get; set; }
}

[TypeScriptMessage]
public class GetInvoicesByBusinesssDayResponse : AbstractMessage
{
    public GetInvoicesByBusinesssDayResponse()
    {
        Invoices = new InvoiceInListDTO[] { };
    }
    
    public InvoiceInListDTO[] Invoices { get; set; }
}
