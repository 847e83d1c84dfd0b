/*
 * Answers a create-lot request with an edition DTO mapped from a freshly constructed Lot. The
 * client starts editing from whatever values the Lot constructor sets. This handler calls no
 * repository, so nothing is stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class CreateLotHandler : AutoCommitMessageHandler<CreateLotRequest>
    {
        private readonly IMapper<Lot, LotForEditionDTO> mapper;

        public CreateLotHandler(IMapper<Lot, LotForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateLotRequest request)
        {
            return new CreateLotResponse { Data = mapper.Map(new Lot()) };
        }
    }
}
