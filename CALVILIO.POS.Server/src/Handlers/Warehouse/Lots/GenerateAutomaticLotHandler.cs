/*
 * Asks the lot repository to build an automatic lot for a product and returns that lot as a
 * list-row DTO. The product is resolved by id first and handed to the repository. The resulting
 * lot is then mapped, all within the auto-commit handler base.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class GenerateAutomaticLotHandler : AutoCommitMessageHandler<GenerateAutomaticLotRequest>
    {
        private readonly ILotRepository lotRepository;
        private readonly IProductRepository productRepository;
        private readonly IMapper<Lot, LotInListDTO> mapper;

        public GenerateAutomaticLotHandler(ILotRepository lotRepository, IProductRepository productRepository, IMapper<Lot, LotInListDTO> mapper)
        {
            this.lotRepository = lotRepository;
            this.productRepository = productRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GenerateAutomaticLotRequest request)
        {
            var product = productRepository.FindProductById(request.ProductId);
            // Uses the list-row mapper, unlike the create and edit lot handlers, which map to the
            // edition DTO.
            return new GenerateAutomaticLotResponse { Lot = mapper.Map(lotRepository.CreateAutomaticLotFor(product)) };
        }
    }
}
