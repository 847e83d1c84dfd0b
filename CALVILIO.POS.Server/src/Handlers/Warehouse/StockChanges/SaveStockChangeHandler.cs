/*
 * Saves a stock change from its edition DTO. GetStockChange either creates a new variation (id 0)
 * or loads the existing one, then overwrites its header, transfer details and every line from the
 * DTO. Process saves and flushes it, checks that the warehouse close-out does not forbid it, marks
 * it updated, and audits it unless the DTO disables auditing. The mapped result is returned for
 * the requesting user.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges
{
	[AssertPermission(AuthorizationConstants.STOCKCHANGE_LAUD)]
	public class SaveStockChangeHandler : AutoCommitMessageHandler<SaveStockChangeRequest>
	{
		private readonly IStockChangeRepository repository;
		private readonly IAuditEventDAO auditory;
		private readonly IWarehouseRepository warehouseRepository;
		private readonly IStockChangeForEditionMapper mapper;
		private readonly ISystemOfMeasurementRepository somRepository;
		private readonly ISizeRepository sizeRepository;
		private readonly IColorRepository colorRepository;
		private readonly IWarehouseCloseOutRepository closeOutRepository;

		public SaveStockChangeHandler(IStockChangeRepository repository, IAuditEventDAO auditory, IWarehouseRepository warehouseRepository, IStockChangeForEditionMapper mapper,
			ISystemOfMeasurementRepository somRepository, ISizeRepository sizeRepository, IColorRepository colorRepository, IWarehouseCloseOutRepository closeOutRepository)
		{
			this.repository = repository;
			this.auditory = auditory;
			this.warehouseRepository = warehouseRepository;
			this.mapper = mapper;
			this.somRepository = somRepository;
			this.sizeRepository = sizeRepository;
			this.colorRepository = colorRepository;
			this.closeOutRepository = closeOutRepository;
		}

		protected override AbstractMessage Process(SaveStockChangeRequest message)
		{
			StockChange stockChange = GetStockChange(message.Data);
			repository.Save(stockChange);
			// The flush writes the save before the close-out check, so that check sees the stock
			// change as stored.
			UnitOfWork.Current.Flush();

			closeOutRepository.AssertWarehouseIsNotClosed(stockChange);
			stockChange.Updated();

			// The DTO can suppress the audit entry; the save itself happens either way.
			if (!message.Data.DisableAudit)
			{
				auditory.Register(Audit.Event(AuditEventType.StockChange_Save, message).
					Text(Res.Msg.MSG_STOCK_CHANGE_SAVED, Audit.String(stockChange)).
					Details(Audit.Details(stockChange)));
			}

			return new SaveStockChangeResponse
			{
				Data = mapper.Map(stockChange, message.Sender.UserId.Value)
			};
		}

		private StockChange GetStockChange(StockChangeForEditionDTO dto)
		{
			// A new stock change starts as a variation with the null warehouse. Its warehouse,
			// type and transfer details are all overwritten below from the DTO.
			var stockChange = dto.Id == 0 ? StockChange.Variation(Domain.Warehouse.Warehouse.Null, dto.Date.Date, dto.Reason) : repository.GetForModification(dto.Id);
			var sizes = sizeRepository.FindAll();
			var colors = colorRepository.FindAll();
			// Only the date part is kept, so the time of day is dropped.
			stockChange.Date = dto.Date.Date;
			stockChange.Reason = dto.Reason.Trim();
			stockChange.ToWarehouse = warehouseRepository.FindById(dto.ToWarehouse.Id);
			// Transfer details are worked out from dto.Type, not from stockChange.Type, so setting
			// Type afterwards does not change the result.
			stockChange.TransferDetails = GetTransferDetails(dto, stockChange);
			stockChange.Type = dto.Type;
			// All existing lines are removed and rebuilt from the DTO, so the saved lines are
			// exactly those sent by the client.
			stockChange.ClearLines();
			dto.Lines.Each(x =>
			{
				// Sizes and colors are loaded once before the loop. An id with no match falls back
				// to the null size or color, and a duplicated id makes SingleOrDefault throw.
				var size = sizes.SingleOrDefault(s => s.Id == x.Product.Size.Id) ?? Size.Null;
				var color = colors.SingleOrDefault(c => c.Id == x.Product.Color.Id) ?? Color.Null;
				// The unit's system of measurement is looked up first, and the line's unit is then
				// taken from that system.
				var measurement = somRepository.GetSystemByUnit(x.Product.Unit.Id).GetUnit(x.Product.Unit.Id);
				var product = new StockedProduct(x.Product.Id, x.Product.Name, x.Product.CostPrice, x.Product.HasLotControl, measurement, size, color);
				stockChange.AddLine(product, x.Quantity, new PurchasedLot(x.Lot.Id, x.Lot.Number));
			});
			return stockChange;
		}

		private TransferDetails GetTransferDetails(StockChangeForEditionDTO dto, StockChange stockChange)
		{
			// Variations and losses carry no transfer details. Any other type keeps the current
			// transfer state and reception date but takes its origin warehouse from the DTO.
			if (dto.Type.IsIn(StockChangeType.Variation, StockChangeType.Loss))
			{
				return TransferDetails.Null;
			}
			return new TransferDetails(warehouseRepository.FindById(dto.FromWarehouse.Id), stockChange.TransferDetails.State, stockChange.TransferDetails.ReceptionDate);
		}
	}
}
