/*
 * Converts a single inventory count line DTO into a domain line, with the product converted by the
 * injected stocked product mapper and the quantity copied.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InventoryCountLineDTOToInventoryCountLineMapper : IMapper<InventoryCountLineDTO, InventoryCountLine>
    {
        private readonly IMapper<StockedProductDTO, StockedProduct> mapper;

        public InventoryCountLineDTOToInventoryCountLineMapper(IMapper<StockedProductDTO, StockedProduct> mapper)
        {
            this.mapper = mapper;
        }

        /// <summary>
        /// Only the product and quantity are passed on. No Id from the DTO reaches the new line.
        /// </summary>
        public InventoryCountLine Map(InventoryCountLineDTO source)
        {
            return new InventoryCountLine(mapper.Map(source.Product), source.Quantity);
        }
    }
}
