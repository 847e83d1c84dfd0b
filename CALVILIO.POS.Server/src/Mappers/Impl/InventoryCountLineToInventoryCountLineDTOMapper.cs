/*
 * Converts a domain inventory count line into its DTO, with the product converted by the injected
 * mapper and the Id and quantity copied.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InventoryCountLineToInventoryCountLineDTOMapper : IMapper<InventoryCountLine, InventoryCountLineDTO>
    {
        private readonly IMapper<StockedProduct, StockedProductDTO> mapper;

        public InventoryCountLineToInventoryCountLineDTOMapper(IMapper<StockedProduct, StockedProductDTO> mapper)
        {
            this.mapper = mapper;
        }

        /// <summary>
        /// Unlike the DTO-to-domain direction, this keeps the line's Id, so a client can tell saved
        /// lines apart.
        /// </summary>
        public InventoryCountLineDTO Map(InventoryCountLine source)
        {
            return new InventoryCountLineDTO
            {
                Id = source.Id,
                Product = mapper.Map(source.Product),
                Quantity = source.Quantity
            };
        }
    }
}
