/*
 * Rebuilds a ticket division from the request's DTO, moves one table companion to the right, and
 * returns the result. No division is kept between calls, so each request carries the full current
 * division.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class MoveOneTableCompanionToRightTicketDivisionHandler : AutoCommitMessageHandler<MoveOneTableCompanionToRightTicketDivisionRequest>
{
    private readonly ISplitTicketService service;

    public MoveOneTableCompanionToRightTicketDivisionHandler(ISplitTicketService service) => this.service = service;

    protected override AbstractMessage Process(MoveOneTableCompanionToRightTicketDivisionRequest request)
    {
        var division = service.CreateDivision(request.Division);
        // This takes no arguments, so the division alone decides which companion moves.
        division.MoveOneTableCompanionToRight();
        return new MoveOneTableCompanionToRightTicketDivisionResponse { Division = division.ToDTO() };
    }
}
