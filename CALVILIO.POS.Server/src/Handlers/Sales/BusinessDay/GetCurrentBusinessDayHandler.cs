/*
 * Reports the current business day of the requesting POS, or null when that POS has no open day.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Domain.Repositories;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{

    public class GetCurrentBusinessDayHandler : AbstractMessageHandler<GetCurrentBusinessDayRequest>
    {
        private readonly IPosRepository posRepository;

        public GetCurrentBusinessDayHandler(IPosRepository posRepository)
        {
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetCurrentBusinessDayRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var pos = posRepository.FindById(message.Sender.PosId.Value);
                // GetBusinessDay is only called when IsDayOpened is true; the cast to DateTime?
                // lets both branches of the conditional share one type.
                var response = new GetCurrentBusinessDayResponse()
                {
                    BusinessDay = pos.IsDayOpened
                        ? (System.DateTime?)pos.GetBusinessDay()
                        : null
                };
                // The transaction is only used for reading. It is committed, and the response is
                // returned from inside the using block.
                tx.Commit();
                return response;
            }
        }
    }

}
