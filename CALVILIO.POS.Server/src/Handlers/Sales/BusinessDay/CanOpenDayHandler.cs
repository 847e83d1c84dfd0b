/*
 * Answers whether the sender's point of sale may open its business day. Inside a unit-of-work
 * transaction the handler loads the POS by the sender's PosId, lets the business-day service
 * decide and give a reason, commits, and returns the verdict and reason to the caller.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;

    public class CanOpenDayHandler : AbstractMessageHandler<CanOpenDayRequest>
    {
        private readonly IBusinessDayService service;
        private readonly IPosRepository posRepository;

        public CanOpenDayHandler(IBusinessDayService service, IPosRepository posRepository)
        {
            this.service = service;
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(CanOpenDayRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                // PosId.Value throws when the sender carries no PosId, so senders must identify
                // their point of sale.
                var pos = this.posRepository.FindById(message.Sender.PosId.Value);
                string reason = null;
                var success = this.service.CanOpen(pos, out reason);

                t.Commit();

                return new CanOpenDayResponse { CanOpen = success, Reason = reason };
            }
        }
    }
}
