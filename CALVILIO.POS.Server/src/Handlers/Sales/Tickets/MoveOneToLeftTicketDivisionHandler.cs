/*
 * Rebuilds a ticket division from the DTO in the request, moves one unit of the given line to the
 * left, and returns the updated division. Nothing persists between calls.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class MoveOneToLeftTicketDivisionHandler : AutoCommitMessageHandler<MoveOneToLeftTicketDivisionRequest>
{
    private readonly ISplitTicketService service;

    public MoveOneToLeftTicketDivisionHandler(ISplitTicketService service) => this.service = service;

    protected override AbstractMessage Process(MoveOneToLeftTicketDivisionRequest request)
    {
        var division = service.CreateDivision(request.Division);
        // Only the line identifier is passed, so the amount moved is fixed by the division itself.
        division.MoveOneToLeft(request.Line);
        return new MoveOneToLeftTicketDivisionResponse { Division = division.ToDTO() };
    }
}
