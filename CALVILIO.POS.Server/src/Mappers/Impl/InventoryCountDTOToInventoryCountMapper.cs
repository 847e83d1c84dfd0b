/*
 * Creates a new InventoryCount from a DTO, taking its name and adding one line for each DTO line.
 * Each line's product is converted by the injected stocked product mapper.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InventoryCountDTOToInventoryCountMapper : IMapper<InventoryCountDTO, InventoryCount>
    {
        private readonly IMapper<StockedProductDTO, StockedProduct> stockedProductMapper;

        public InventoryCountDTOToInventoryCountMapper(IMapper<StockedProductDTO, StockedProduct> stockedProductMapper)
        {
            this.stockedProductMapper = stockedProductMapper;
        }

        public InventoryCount Map(InventoryCountDTO source)
        {
            // The domain object is always built fresh from the name, and the DTO's Id is not read,
            // so the result is a new count.
            InventoryCount count = new InventoryCount(source.Name);

            source.Lines.Each(l =>
            {
                // Lines are added in DTO order through AddLine, so whatever rules InventoryCount
                // applies to new lines also apply here.
                count.AddLine(stockedProductMapper.Map(l.Product), l.Quantity);
            });

            return count;
        }
    }
}
