/*
 * Carries an array of TicketLinesWithUnassignedProductLotDTO lines that starts empty rather than
 * null. Unlike most of these messages, the class has no TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

public class GetTicketLinesWithUnnasignedLotsResponse : AbstractMessage
{
    public GetTicketLinesWithUnnasignedLotsResponse()
    {
        Lines = [];
    }

    public TicketLinesWithUnassignedProductLotDTO[] Lines { get; set; }
}
