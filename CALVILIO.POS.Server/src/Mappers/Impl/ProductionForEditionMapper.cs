/*
 * Prepares a production document for editing. Map gathers the warehouses the user may use, the
 * last close-out date of each, and every system of measurement. It then maps the header and each
 * line through MapLine, which turns the line's owner link into an index within the same line
 * array.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductionForEditionMapper(IDataByUserService dataService, IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper, IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper, IMapper<ProducedOrConsumedProduct, ProducedOrConsumedProductDTO> productMapper, ISystemOfMeasurementRepository systemUnitsRepository, IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper, IWarehouseCloseOutRepository warehouseCloseOutRepository) : IProductionForEditionMapper
    {
        private readonly ISystemOfMeasurementRepository systemUnitsRepository = systemUnitsRepository;
        private readonly IDataByUserService dataService = dataService;
        private readonly IMapper<CALVILIO.POS.Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper = warehouseMapper;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> unitMapper = unitMapper;
        private readonly IMapper<ProducedOrConsumedProduct, ProducedOrConsumedProductDTO> productMapper = productMapper;
        private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper = systemOfMeasurementMapper;
        private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository = warehouseCloseOutRepository;

        /// <summary>
        /// userId only scopes the warehouse choices; the production's own warehouse is mapped on
        /// its own and may be missing from ExistingWarehouses.
        /// </summary>
        public ProductionForEditionDTO Map(Production production, int userId)
        {
            // The warehouses are materialised once, so both DTO arrays below come from the same
            // sequence in the same order.
            var warehouses = dataService.GetWarehousesBy(userId).ToArray();
            var warehousesDTO = warehouses.Select(warehouseMapper.Map).ToArray();
            // The close-out repository is queried once per warehouse, and only the Date of the
            // last close-out is kept.
            var warehousesCloseDateDTO = warehouses.Select(x => new WarehouseCloseDateDTO
            {
                WarehouseId = x.Id,
                Date = warehouseCloseOutRepository.GetLastCloseOutDate(x.Id).Date
            }).ToArray();

            return new ProductionForEditionDTO
            {
                Id = production.Id,
                Date = production.Date,
                DocumentNumber = production.DocumentNumber,
                Notes = production.Notes,
                Lines = production.Lines.Select((line) => MapLine(production.Lines.ToArray(), line)).ToArray(),
                Warehouse = warehouseMapper.Map(production.Warehouse),
                ExistingWarehouses = warehousesDTO,
                ExistingSystemOfMeasurement = systemUnitsRepository.FindAll().Select(x => systemOfMeasurementMapper.Map(x)).ToArray(),
                ExistingWarehouseCloseDates = warehousesCloseDateDTO
            };

        }

        /// <summary>
        /// lines must hold the whole production in order, because ParentIndex is a position in it.
        /// </summary>
        private ProductionLineForEditionDTO MapLine(ProductionLine[] lines, ProductionLine line)
        {
            var stockUnitDTO = unitMapper.Map(line.StockUnit);
            // When the line yields no production unit, GetValueOr substitutes a nameless base unit
            // with id 0 and factor 1, so the editor always receives a unit object.
            var productionUnitDTO = line.ProductionUnit
                .Convert(unit => unitMapper.Map(unit))
                .GetValueOr(new UnitOfMeasurementDTO
                {
                    Id = 0,
                    IsBase = true,
                    Name = "",
                    UnitToBaseFactor = 1M
                });

            var result = new ProductionLineForEditionDTO
            {
                Id = line.Id,
                Product = productMapper.Map(line.Product),
                QuantityInProductionUnit = line.QuantityInProductionUnit,
                ProductionUnit = productionUnitDTO,
                StockUnit = stockUnitDTO,
                QuantityInStockUnit = line.QuantityInStockUnit,
                ShrinkPercentage = line.ShrinkRate * 100M,
                ParentIndex = line.Owner == null ? null : Array.IndexOf(lines, line.Owner),
                TotalCostPrice = line.TotalCostPrice,
                QuantityByLots = line.QuantityByLots.Select(x => new QuantityByLotDTO() { Lot = new LotInDocumentDTO() { Id = x.Lot.LotId, Number = x.Lot.LotNumber }, Quantity = Math.Abs(x.Quantity) }).ToArray()
            };

            return result;
        }
    }
}
