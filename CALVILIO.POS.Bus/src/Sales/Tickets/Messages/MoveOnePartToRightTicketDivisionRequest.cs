/*
 * Request message that bundles a ticket division, a ticket line and a part count. The constructor
 * gives both DTOs default instances and sets NumberOfParts to 0, so nothing starts null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class MoveOnePartToRightTicketDivisionRequest : AbstractMessage
{
    public MoveOnePartToRightTicketDivisionRequest()
    {
        Division = new TicketDivisionDTO();
        Line = new TicketLineDTO();
        NumberOfParts = 0;
    }

    public TicketDivisionDTO Division { get; set; }
    public TicketLineDTO Line { get; set; }
    public int NumberOfParts { get; set; }
}
