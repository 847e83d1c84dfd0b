/*
 * Returns the current amount held by the sender's point of sale. Unlike the other handlers here,
 * it overrides Handle directly, and opens and commits its own transaction on the current unit of
 * work.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    public class GetCurrentAmountHandler : AbstractMessageHandler<GetCurrentAmountRequest>
    {
        private readonly IPosRepository posRepository;

        public GetCurrentAmountHandler(IPosRepository posRepository)
        {
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetCurrentAmountRequest message)
        {
            using var tx = UnitOfWork.Current.BeginTransaction();

            var pos = posRepository.FindById(message.Sender.PosId!.Value);

            var response = new GetCurrentAmountResponse();
            response.Amount = pos.CurrentAmount;

            // If FindById throws, Commit is skipped and the using declaration disposes the
            // transaction uncommitted.
            tx.Commit();

            return response;
        }
    }
}
