/*
 * Maps a stock change line to its edit DTO, copying id, quantity and total cost price and
 * converting the product through the injected mapper; Lot is left unset.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StockChangeLineToStockChangeLineForEditionDTOMapper(
    IMapper<StockedProduct, StockedProductDTO> productMapper) 
    : IMapper<StockChangeLine, StockChangeLineForEditionDTO>
{
    public StockChangeLineForEditionDTO Map(StockChangeLine source)
    {
        return new StockChangeLineForEditionDTO
        {
            Id = source.Id,
            Product = productMapper.Map(source.Product),
            Quantity = source.Quantity,
            TotalCostPrice = source.TotalCostPrice
        };
    }
}
