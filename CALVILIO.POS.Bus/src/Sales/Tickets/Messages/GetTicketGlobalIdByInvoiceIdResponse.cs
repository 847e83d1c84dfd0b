/*
 * Carries an optional Guid, GlobalId, which starts as null, so readers must handle the case where
 * no value was set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class GetTicketGlobalIdByInvoiceIdResponse : AbstractMessage
{
    public GetTicketGlobalIdByInvoiceIdResponse()
    {
        GlobalId = null;
    }

    public Guid? GlobalId { get; set; }
}
