/*
 * Returns the net cash taken on a ticket: for each payment made with a cash method, the amount
 * paid minus the change given, all summed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetCashAmountToRefundFromTicketHandler : AutoCommitMessageHandler<GetCashAmountToRefundFromTicketRequest>
    {
        private readonly ITicketRepository repository;

        public GetCashAmountToRefundFromTicketHandler(ITicketRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetCashAmountToRefundFromTicketRequest request)
        {
            var ticket = repository.GetForReadOnly(request.TicketId);

            // For example, 50 paid with 12.30 change plus 10 paid with no change gives 47.70. A
            // ticket with no cash payments gives 0.
            var cashPayments = ticket.Payments
                .Where(x => x.Method.IsCash)
                .Sum(x => x.PaidAmount - x.ChangeAmount);
            return new GetCashAmountToRefundFromTicketResponse { Amount = cashPayments };
        }
    }
}
