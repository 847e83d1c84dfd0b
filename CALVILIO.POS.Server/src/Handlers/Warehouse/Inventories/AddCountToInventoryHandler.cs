/*
 * Adds a new, optionally pre-filled count to an existing inventory and returns the updated
 * inventory together with the new count. The inventory is loaded for modification and rejected if
 * its warehouse is closed. When a category is given, the new count gets one zero-quantity line per
 * stocked product that CreateStockedProducts builds for that category and the inventory's
 * warehouse. The counts are then handed back to the inventory and flushed before both results are
 * mapped.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories
{
	public class AddCountToInventoryHandler : AutoCommitMessageHandler<AddCountToInventoryRequest>
	{
		private readonly IInventoryRepository repository;
		private readonly IMapper<InventoryCount, InventoryCountDTO> countMapper;
		private readonly IInventoryForEditionMapper mapper;
		private readonly IProductLoader productLoader;
		private readonly ISystemOfMeasurementRepository systemUnitRepository;
		private readonly ISizeRepository sizeRepository;
		private readonly IColorRepository colorRepository;
		private readonly IWarehouseCloseOutRepository warehouseCloseOutRepository;

		public AddCountToInventoryHandler(
			IInventoryRepository repository,
			IMapper<InventoryCount, InventoryCountDTO> countMapper,
			IInventoryForEditionMapper mapper,
			IProductRepository productRepository,
			ICategoryRepository categoryRepository,
			IProductLoader productLoader,
			ISystemOfMeasurementRepository systemUnitRepository,
			ISizeRepository sizeRepository,
			IColorRepository colorRepository,
			IWarehouseCloseOutRepository warehouseCloseOutRepository)
		{
			this.repository = repository;
			this.countMapper = countMapper;
			this.mapper = mapper;
			this.productLoader = productLoader;
			this.systemUnitRepository = systemUnitRepository;
			this.sizeRepository = sizeRepository;
			this.colorRepository = colorRepository;
			this.warehouseCloseOutRepository = warehouseCloseOutRepository;
		}

		protected override AbstractMessage Process(AddCountToInventoryRequest message)
		{
			var inventory = repository.GetForModification(message.InventoryId);
			warehouseCloseOutRepository.AssertWarehouseIsNotClosed(inventory);
			// ToArray snapshots the current counts, so the sequence given to AddCounts below does
			// not read from inventory.Counts while AddCounts works on the inventory.
			var counts = inventory.Counts.ToArray();
			var newCount = new InventoryCount(message.CountName);
			// A CategoryId of zero or less leaves the new count empty, with no lines.
			if (message.CategoryId > 0)
			{
				CreateStockedProducts(message.CategoryId, inventory.Warehouse.Id).Each(p => newCount.AddLine(p, 0));
			}

			// AddCounts receives the full set, meaning every earlier count plus the new one,
			// rather than the new count alone.
			inventory.AddCounts(counts.Append(newCount));
			// Pending changes are pushed to the session before the inventory and count are mapped
			// into the response.
			UnitOfWork.Current.Flush();
			return new AddCountToInventoryResponse { Inventory = mapper.Map(inventory, message.Sender.UserId.Value), Count = countMapper.Map(newCount) };
		}

		/// <summary>
		/// Sizes and colours are loaded once up front, but the system of measurement is fetched
		/// once per product. A product whose size or colour id matches nothing falls back to
		/// Size.Null or Color.Null. SingleOrDefault throws if two entries share an id.
		/// </summary>
		private StockedProduct[] CreateStockedProducts(int categoryId, int warehouseId)
		{
			var sizes = sizeRepository.FindAll();
			var colors = colorRepository.FindAll();
			var products = productLoader.FindForInventoryCountByCategoryId(warehouseId, categoryId);

			return products.Select(p =>
			{
				var system = systemUnitRepository.GetSystemByUnit(p.Unit.Id);
				var size = sizes.SingleOrDefault(s => s.Id == p.Size.Id) ?? Size.Null;
				var color = colors.SingleOrDefault(c => c.Id == p.Color.Id) ?? Color.Null;
				return new StockedProduct(p.Id, p.Name, p.CostPrice, p.HasLotControl, system.GetUnit(p.Unit.Id), size, color);
			}).ToArray();
		}
	}
}
