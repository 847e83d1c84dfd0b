/*
 * Three request/response pairs that each fetch one invoice: by invoice id, by series and number,
 * or by the id of its ticket. Every response returns the same InvoiceDTO type, created empty by
 * its constructor. Integer keys default to 0 and the series defaults to an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetInvoiceByIdRequest : AbstractMessage
{
    public GetInvoiceByIdRequest()
    {
        InvoiceId = 0;
    }
    
    public int InvoiceId { get; set; }
}

[TypeScriptMessage]
public class GetInvoiceByIdResponse : AbstractMessage
{
    public GetInvoiceByIdResponse()
    {
        Invoice = new InvoiceDTO();
    }

    public InvoiceDTO Invoice { get; set; }
}


/// <summary>
/// Unlike the other two pairs in this file, the series-and-number pair has no TypeScriptMessage
/// attribute.
/// </summary>
public class GetInvoiceBySerialNumberRequest : AbstractMessage
{
    public GetInvoiceBySerialNumberRequest()
    {
        Number = 0;
        Serie = "";
    }

    public string Serie { get; set; }
    public int Number { get; set; }
}

public class GetInvoiceBySerialNumberResponse : AbstractMessage
{
    public GetInvoiceBySerialNumberResponse()
    {
        Invoice = new InvoiceDTO();
    }

    public InvoiceDTO Invoice { get; set; }
}

[TypeScriptMessage]
public class GetInvoiceByTicketIdRequest : AbstractMessage
{
    public GetInvoiceByTicketIdRequest()
    { 
        TicketId = 0;
    }

    public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetInvoiceByTicketIdResponse : AbstractMessage
{
    public GetInvoiceByTicketIdResponse()
    {
        Invoice = new InvoiceDTO();
    }

    public InvoiceDTO Invoice { get; set; }
}
