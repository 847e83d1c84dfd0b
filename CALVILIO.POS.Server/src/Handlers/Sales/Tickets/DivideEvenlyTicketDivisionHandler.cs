/*
 * Splits a ticket division into the requested number of equal parts. A division is rebuilt from
 * the DTO the client sends, DivideEvenly is applied to it, and the result is returned as a DTO. No
 * ticket is loaded or stored here.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;


    public class DivideEvenlyTicketDivisionHandler : AutoCommitMessageHandler<DivideEvenlyTicketDivisionRequest> {

        private readonly ISplitTicketService service;

        public DivideEvenlyTicketDivisionHandler(ISplitTicketService service) {
            this.service = service;
        }

        protected override AbstractMessage Process(DivideEvenlyTicketDivisionRequest request) {
            var ticketDivision = this.service.CreateDivision(request.Division);
            ticketDivision.DivideEvenly(request.NumberOfParts);

            return new DivideEvenlyTicketDivisionResponse() {
                Division = ticketDivision.ToDTO()
            };
        }
    }
}
