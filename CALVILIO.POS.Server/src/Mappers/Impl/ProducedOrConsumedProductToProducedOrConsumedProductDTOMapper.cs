/*
 * Copies a produced or consumed product's id, name, cost price and the two lot flags into a
 * warehouse DTO, with no lookups or translation.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProducedOrConsumedProductToProducedOrConsumedProductDTOMapper : IMapper<ProducedOrConsumedProduct, ProducedOrConsumedProductDTO>
    {
        public ProducedOrConsumedProductDTO Map(ProducedOrConsumedProduct source)
        {
            return new ProducedOrConsumedProductDTO
            {
                Id = source.Id,
                Name = source.Name,
                CostPrice = source.CostPrice,
                HasLotControl = source.HasLotControl,
                GenerateAutomaticLot = source.GenerateAutomaticLot
            };
        }
    }
}
