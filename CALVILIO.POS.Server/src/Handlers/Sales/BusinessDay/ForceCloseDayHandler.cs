/*
 * Force-closes the business day on the POS terminals listed in the request. The close service does
 * the work inside one transaction, given the sender's user id and the sender. The MyAgora manager
 * is woken only after that transaction commits.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.BusinessDay
{

    public class ForceCloseDayHandler : AbstractMessageHandler<ForceCloseDayRequest>
    {
        private readonly IForzeCloseDayService forzeCloseDayService;
        private readonly IMyAgoraManager myAgoraManager;

        public ForceCloseDayHandler(
            IMyAgoraManager myAgoraManager,
            IForzeCloseDayService forzeCloseDayService)
        {
            this.forzeCloseDayService = forzeCloseDayService;
            this.myAgoraManager = myAgoraManager;
        }

        public override AbstractMessage Handle(ForceCloseDayRequest request)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {

                forzeCloseDayService.CloseDay(request.Sender.UserId.Value, request.PosIds, request.Sender);

                tx.Commit();
            }

            // Awake sits outside the using block, so it is skipped whenever CloseDay throws and is
            // never reached before Commit.
            myAgoraManager.Awake();
            return new ForceCloseDayResponse();
        }
    }
}
