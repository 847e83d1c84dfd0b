/*
 * Reads the restaurant status for the POS that sent the request. It opens its own transaction and
 * rolls it back once the status is built, so nothing changed while computing the status is
 * persisted.
 */
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetRestaurantStatusHandler : AbstractMessageHandler<GetRestaurantStatusRequest>
    {
        private readonly IRestaurantStatusService statusService;
        private readonly IPosRepository posRepository;

        public GetRestaurantStatusHandler(IRestaurantStatusService statusService, IPosRepository posRepository) 
        {
            this.statusService = statusService;
            this.posRepository = posRepository;
        }

        public override AbstractMessage Handle(GetRestaurantStatusRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                // The request must carry a sender POS id; with no id, .Value throws before any
                // status is read.
                var pos = posRepository.FindById(message.Sender.PosId.Value);
                var response = new GetRestaurantStatusResponse();

                response.Status = statusService.GetStatus(pos);

                // The rollback happens after GetStatus has filled the response, so the returned
                // status is unaffected, but no change made during the read is saved.
                t.Rollback();
                return response;
            }
        }
    }
}
