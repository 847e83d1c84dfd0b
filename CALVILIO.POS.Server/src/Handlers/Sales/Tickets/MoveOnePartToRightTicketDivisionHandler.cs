/*
 * Rebuilds a ticket division from the DTO in the request, moves one part of the given line to the
 * right, and returns the updated division. The handler keeps no division between calls.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class MoveOnePartToRightTicketDivisionHandler : AutoCommitMessageHandler<MoveOnePartToRightTicketDivisionRequest>
{
    private readonly ISplitTicketService service;

    public MoveOnePartToRightTicketDivisionHandler(ISplitTicketService service) => this.service = service;

    protected override AbstractMessage Process(MoveOnePartToRightTicketDivisionRequest request)
    {
        var division = service.CreateDivision(request.Division);
        // The line and the number of parts come straight from the request. Any check on them
        // happens inside the division, not here.
        division.MoveOnePartToRight(request.Line, request.NumberOfParts);
        return new MoveOnePartToRightTicketDivisionResponse { Division = division.ToDTO() };
    }
}
