/*
 * Assembles the edit-form DTO for a stock change, including its lines and transfer details.
 * Besides the change's own fields, it fills the form's lookup lists: all systems of measurement,
 * the warehouses the data service returns for the user, every warehouse, and every StockChangeType
 * value. It also adds each warehouse's last close-out date.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class StockChangeForEditionMapper(
    IMapper<StockedProduct, StockedProductDTO> stockedProductMapper,
    IMapper<Warehouse, WarehouseInListDTO> warehouseMapper,
    IDataByUserService dataService,
    IWarehouseRepository warehouseRepository,
    ISystemOfMeasurementRepository systemUnitsRepository,
    IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper,
    IWarehouseCloseOutRepository warehouseCloseOutRepository)
    : IStockChangeForEditionMapper
{
    /// <summary>
    /// The userId only affects ExistingWarehousesByUser; every other field comes from the source or
    /// from unfiltered repository reads.
    /// </summary>
    public StockChangeForEditionDTO Map(Domain.Warehouse.StockChange source, int userId)
    {
        var systemsOfMeasurement = systemUnitsRepository.FindAll()
            .Select(x => { return systemOfMeasurementMapper.Map(x); }).ToArray();
        var warehousesByUser = dataService.GetWarehousesBy(userId).ToArray();
        var allWarehouses = warehouseRepository.FindAll().ToArray();

        // Each warehouse costs one close-out repository call, so ten warehouses mean ten calls,
        // and only the Date member of each result is copied.
        var warehouseCloseDates = allWarehouses.Select(x => new WarehouseCloseDateDTO
        {
            WarehouseId = x.Id,
            Date = warehouseCloseOutRepository.GetLastCloseOutDate(x.Id).Date
        }).ToArray();
        
        // FromWarehouse, TransferState and ReceptionDate are read from TransferDetails whatever
        // the change's Type is.
        return new StockChangeForEditionDTO
        {
            Reason = source.Reason,
            ToWarehouse = warehouseMapper.Map(source.ToWarehouse),
            FromWarehouse = warehouseMapper.Map(source.TransferDetails.FromWarehouse),
            Type = source.Type,
            ExistingTypes = (StockChangeType[])Enum.GetValues(typeof(StockChangeType)),
            Id = source.Id,
            Date = source.Date,
            Lines = source.Lines.Select(MapLine).ToArray(),
            ExistingWarehousesByUser = warehousesByUser.Select(warehouseMapper.Map).ToArray(),
            AllExistingWarehouses = allWarehouses.Select(warehouseMapper.Map).ToArray(),
            TransferState = source.TransferDetails.State,
            ReceptionDate = source.TransferDetails.ReceptionDate,
            ExistingSystemsOfMeasurement = systemsOfMeasurement,
            ExistingWarehouseCloseDates = warehouseCloseDates
        };
    }

    /// <summary>
    /// Unlike StockChangeLineToStockChangeLineForEditionDTOMapper, this line mapping also fills Lot
    /// from the line's lot id and lot number.
    /// </summary>
    private StockChangeLineForEditionDTO MapLine(StockChangeLine line)
    {
        return new StockChangeLineForEditionDTO
        {
            Id = line.Id,
            Product = stockedProductMapper.Map(line.Product),
            Quantity = line.Quantity,
            TotalCostPrice = line.TotalCostPrice,
            Lot = new LotInDocumentDTO()
                {
                    Id = line.Lot.LotId,
                    Number = line.Lot.LotNumber   
                }
        };
    }
}
