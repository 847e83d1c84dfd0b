/*
 * Flattens a domain StockedProduct into a DTO, copying scalar fields and building new nested DTOs
 * for unit, size and color. It uses no repositories; StockedProductDTOToStockedProductMapper later
 * resolves these nested objects back by their Id.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StockedProductToStockedProductDTOMapper : 
    IMapper<StockedProduct, StockedProductDTO>
{
    public StockedProductDTO Map(StockedProduct source)
    {
        // Unit, Size and Color are read member by member, so a product without a size or color is
        // expected to carry Size.Null or Color.Null rather than null. UnitToBaseFactor is copied
        // as is, with no conversion.
        return new StockedProductDTO
        {
            Id = source.Id,
            Name = source.Name,
            CostPrice = source.CostPrice,
            HasLotControl = source.HasLotControl,
            Unit = new UnitOfMeasurementDTO
            {
                Id = source.Unit.Id,
                IsBase = source.Unit.IsBase,
                Name = source.Unit.Name,
                UnitToBaseFactor = source.Unit.UnitToBaseFactor
            },
            Size = new SizeDTO
            {
                Id = source.Size.Id,
                Name = source.Size.Name,
                Priority = source.Size.Priority
            },
            Color = new ColorDTO
            {
                Id = source.Color.Id,
                Name = source.Color.Name,
                Value = source.Color.Value,
                Priority = source.Color.Priority
            }
        };
    }
}
