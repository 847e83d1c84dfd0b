/*
 * Builds the editing view of a stock Lot. It copies the lot's dates, number and notes, and turns
 * each optional date into a flag that says whether that date is tracked. It adds a summary of the
 * lot's product, the lot's movements from the movement loader, and every warehouse mapped to its
 * list form as the selectable warehouses.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class LotToLotForEditionDTOMapper : IMapper<Lot, LotForEditionDTO>
    {
        private readonly IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly ILotMovementLoader lotMovementLoader;

        public LotToLotForEditionDTOMapper(IWarehouseRepository warehouseRepository, IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper, ILotMovementLoader lotMovementLoader)
        {
            this.warehouseRepository = warehouseRepository;
            this.warehouseMapper = warehouseMapper;
            this.lotMovementLoader = lotMovementLoader;
        }

        public LotForEditionDTO Map(Lot source)
        {
            // This is every warehouse in the repository, not only those the lot's movements
            // involve. Each one is passed through the injected list mapper.
            var warehouses = warehouseRepository.FindAll().Select(w => warehouseMapper.Map(w)).ToArray();
            // ControlExpirationDate and ControlPackingDate are derived from HasValue. For example,
            // a lot with a packing date but no expiration date gives ControlPackingDate true and
            // ControlExpirationDate false. When the lot has a product, the summary reads
            // Product.Family.Name.
            var dto = new LotForEditionDTO()
            {
                Id = source.Id,
                ControlExpirationDate = source.ExpirationDate.HasValue,
                ControlPackingDate = source.PackingDate.HasValue,
                ExpirationDate = source.ExpirationDate,
                PackingDate = source.PackingDate,
                Notes = source.Notes,
                Number = source.Number,
                Product = source.Product is not null ? new ProductDetailsForTraceabilityDTO() { BarcodeSummary = source.Product.BarcodeSummary, FamilyName = source.Product.Family.Name, HasLotControlOnSale = source.Product.HasLotControlOnSale, Id = source.Product.Id, Name = source.Product.Name } : null,
                Movements = lotMovementLoader.LoadByLotId(source.Id),
                ExistingWarehouses = warehouses,
            };

            return dto;
        }
    }
}
