/*
 * Rebuilds a ticket division from the request's DTO, moves one table companion to the left, and
 * returns the result. No division is kept between calls, so each request carries the full current
 * division.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class MoveOneTableCompanionToLeftTicketDivisionHandler : AutoCommitMessageHandler<MoveOneTableCompanionToLeftTicketDivisionRequest>
{
    private readonly ISplitTicketService service;

    public MoveOneTableCompanionToLeftTicketDivisionHandler(ISplitTicketService service) => this.service = service;

    protected override AbstractMessage Process(MoveOneTableCompanionToLeftTicketDivisionRequest request)
    {
        var division = service.CreateDivision(request.Division);
        // Unlike the line moves, this takes no arguments. The division alone decides which
        // companion moves.
        division.MoveOneTableCompanionToLeft();
        return new MoveOneTableCompanionToLeftTicketDivisionResponse { Division = division.ToDTO() };
    }
}
