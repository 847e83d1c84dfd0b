/*
 * Handles a request for a new point of sale. It opens a unit-of-work transaction, asks the factory
 * for a POS with an empty name and type `PosType.POS`, maps that POS to an edition DTO, commits,
 * and returns the DTO in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class CreatePosHandler : AbstractMessageHandler<CreatePosRequest>
    {
        private readonly IPosFactory factory;
        private readonly IMapper<PosBase, PosForEditionDTO> mapper;

        public CreatePosHandler(IMapper<PosBase, PosForEditionDTO> mapper, IPosFactory factory)
        {
            this.mapper = mapper;
            this.factory = factory;
        }

        public override AbstractMessage Handle(CreatePosRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The factory result goes straight into the mapper. Mapping happens before
                // `Commit`, so the DTO is built while the transaction is still open.
                var posDTO = this.mapper.Map(factory.Create(string.Empty, PosType.POS));
                transaction.Commit();

                return new CreatePosResponse
                {
                    Data = posDTO
                };
            }
        }
    }
}
