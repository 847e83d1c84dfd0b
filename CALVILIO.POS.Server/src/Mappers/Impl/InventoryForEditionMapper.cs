using System.Linq;

using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    ///  Represents an inventory mapper to convert inventory domain objects to the Data Transfer Object InventoryForEditionDTO.  
    /// </summary>
    public class InventoryForEditionMapper : IInventoryForEditionMapper
    {
        /// <summary>
        /// Represents an inventory line mapper that convert InventoryLine domain objects to the Data Transfer Object InventoryLineForEditionDTO.  
        /// </summary>
        private readonly IMapper<InventoryLine, InventoryLineForEditionDTO>     lineMapper;

        /// <summary>
        /// Represents an inventory count mapper that convert InventoryCount domain objects to the Data Transfer Object InventoryCountDTO.  
        /// </summary>
        private readonly IMapper<InventoryCount, InventoryCountDTO>             countMapper;

        /// <summary>
        /// Movement dao.
        /// </summary>
        private readonly IMovementDAO                                           movementDAO;

        /// <summary>
        /// Warehouse mapper. Transforms warehouse instances into warehouse DTOs.
        /// </summary>
        private readonly IMapper<Warehouse, WarehouseInListDTO>         warehouseMapper;

        /// <summary>
        /// The data logic service.
        /// </summary>
        private readonly IDataByUserService                                     dataService;

        /// <summary>
        /// Represents the repository for accessing warehouse close out and their Data.
        /// </summary>
        private readonly IWarehouseCloseOutRepository                           warehouseCloseOutRepository;

        /// <summary>
        /// Systems of measurement repository.
        /// </summary>
        private readonly ISystemOfMeasurementRepository                         systemUnitsRepository;

        /// <summary>
        /// Represents a System of measurement mapper to convert SystemOfMeasurement domain objects to the Data Transfer Object SystemOfMeasurementForProductDTO.
        /// </summary>
        private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper;

        /// <summary>
        /// System of measurement repository.
        /// </summary>
        private readonly ISystemOfMeasurementRepository                         somRepository;

        /// <summary>
        /// Cost price provider.
        /// </summary>
        private readonly ICostPriceProvider                                     costPriceProvider;

        #region constructors

        /// <summary>
        /// Initializes a new instance of the Server.Mappers.Impl.InventoryForEditionMapper with the given mappers, repositories and services.
        /// </summary>
        /// <param name="lineMapper">Represents the line mapper.</param>
        /// <param name="warehouseMapper">Represents the warehouse mapper.</param>
        /// <param name="dataService">The data logic service.</param>
        /// <param name="warehouseCloseOutRepository">Represents the repository for accessing warehouse close out and their Data.</param>
        /// <param name="countMapper">Represents the count mapper.</param>
        /// <param name="movementDAO">Movement dao.</param>
        /// <param name="systemUnitsRepository">Systems of measurement repository.</param>
        /// <param name="systemOfMeasurementMapper">Systems of measurement mapper.</param>
        /// <param name="somRepository">Systems of measurement repository.</param>
        /// <param name="costPriceProvider">Cost price provider.</param>
        public InventoryForEditionMapper(IMapper<InventoryLine, InventoryLineForEditionDTO> lineMapper,
                                         IMapper<Warehouse, WarehouseInListDTO> warehouseMapper,
                                         IDataByUserService dataService,
                                         IWarehouseCloseOutRepository warehouseCloseOutRepository,
                                         IMapper<InventoryCount, InventoryCountDTO> countMapper,
                                         IMovementDAO movementDAO,
                                         ISystemOfMeasurementRepository systemUnitsRepository,
                                         IMapper<SystemOfMeasurement, SystemOfMeasurementForProductDTO> systemOfMeasurementMapper,
                                         ISystemOfMeasurementRepository somRepository,
                                         ICostPriceProvider costPriceProvider)
        {
            // Dependencies are stored as given and never checked for null, so a missing
            // registration only surfaces later as a null reference inside Map.
            this.warehouseMapper                = warehouseMapper;
            this.lineMapper                     = lineMapper;
            this.dataService                    = dataService;
            this.warehouseCloseOutRepository    = warehouseCloseOutRepository;
            this.countMapper                    = countMapper;
            this.movementDAO                    = movementDAO;
            this.systemUnitsRepository          = systemUnitsRepository;
            this.systemOfMeasurementMapper      = systemOfMeasurementMapper;
            this.somRepository                  = somRepository;
            this.costPriceProvider              = costPriceProvider;
        }

        #endregion

        /// <summary>
        /// Converts an Inventory domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <param name="userId">ID of the user requesting the data.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public InventoryForEditionDTO Map(Inventory source, int userId)
        {
            // The warehouse list comes from the requesting user, so two users editing the same
            // inventory can be offered different warehouse choices and close dates.
            var warehouses = dataService.GetWarehousesBy(userId)
                                        .ToArray();

            // The warehouse array is materialized once and reused for both the choices and the
            // close dates, so the user's warehouses are fetched only once per call.
            var existingWarehouses          = warehouses.Select(warehouseMapper.Map)
                                                        .ToArray();

            // One close-out lookup runs per warehouse, and only the calendar day is kept, so the
            // time part of the last close-out is dropped before it reaches the client.
            var existingWarehouseCloseDates = warehouses.Select(x => new WarehouseCloseDateDTO
                                                {
                                                    WarehouseId = x.Id,
                                                    Date = warehouseCloseOutRepository.GetLastCloseOutDate(x.Id).Date
                                                })
                                            .ToArray();

            // Every system of measurement is offered, not only the ones used by the lines, so the
            // editor can pick any unit.
            var existingSystemsOfMeasurement  = systemUnitsRepository.FindAll()
                                                                     .Select((x) => { return systemOfMeasurementMapper.Map(x); })
                                                                     .ToArray();

            // An open inventory has no settled lines yet, so the lines are recomputed from its
            // counts, movements and cost prices for its warehouse and date. Any other state uses
            // the stored lines, so the figures a client sees for a closed inventory do not move
            // when later movements arrive.
            var lines = 
                (source.State == InventoryState.Draft)
                    ? Inventory.GetLinesPreview(movementDAO,
                                                costPriceProvider,
                                                somRepository,
                                                source.Counts,
                                                source.Warehouse.Id,
                                                source.Date,
                                                source.State)
                    : source.Lines;

            // The inventory's own warehouse is mapped on its own, so it still shows even when it
            // is not among the warehouses returned for this user.
            return new InventoryForEditionDTO
            {
                Reason = source.Reason,
                Id = source.Id,
                Date = source.Date,
                Counts = source.Counts.Select(countMapper.Map)
                                      .ToArray(),
                Lines = lines.Select(lineMapper.Map)
                             .ToArray(),
                ExistingWarehouses = existingWarehouses,
                Warehouse = warehouseMapper.Map(source.Warehouse),
                ExistingWarehouseCloseDates = existingWarehouseCloseDates,
                State = source.State,
                ExistingSystemsOfMeasurement = existingSystemsOfMeasurement
            };
        }
    }
}
