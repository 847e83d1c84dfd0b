/*
 * Turns a stocked product DTO back into a domain StockedProduct. Unit, size and color are resolved
 * from repositories by the identifiers the DTO carries, and id, name, cost price and the
 * lot-control flag are copied.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StockedProductDTOToStockedProductMapper(
    ISizeRepository sizeRepository,
    IColorRepository colorRepository,
    ISystemOfMeasurementRepository systemUnitRepository) : IMapper<StockedProductDTO, StockedProduct>
{
    public StockedProduct Map(StockedProductDTO source)
    {
        // All sizes and colors are loaded and searched in memory. A missing id falls back to the
        // Null object, and SingleOrDefault throws if two entries share the id.
        var sizes = sizeRepository.FindAll();
        var colors = colorRepository.FindAll();
        // The measurement system is found from the unit id, and that system then supplies the unit
        // object passed to the constructor.
        var systemSizeUnit = systemUnitRepository.GetSystemByUnit(source.Unit.Id);
        var size = sizes.SingleOrDefault(s => s.Id == source.Size.Id) ?? Size.Null;
        var color = colors.SingleOrDefault(c => c.Id == source.Color.Id) ?? Color.Null;
        return new StockedProduct(source.Id,
            source.Name,
            source.CostPrice,
            source.HasLotControl,
            systemSizeUnit.GetUnit(source.Unit.Id),
            size, 
            color);
    }
}
