/*
 * Reverses the sending of a stock change. It checks that the user may undo the send, loads the
 * stock change for modification, calls UndoSend and then Updated, audits the undo, and returns the
 * stock change mapped for that user.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common.Attributes;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges
{
	[AssertPermission(AuthorizationConstants.STOCKCHANGE_LAUD)]
	public class UndoSendStockChangeHandler : AutoCommitMessageHandler<UndoSendStockChangeRequest>
	{
		private readonly IStockChangeRepository repository;
		private readonly IStockChangeForEditionMapper mapper;
		private readonly IAuditEventDAO auditory;
		private readonly IWarehouseDocumentService service;

		public UndoSendStockChangeHandler(IStockChangeRepository repository, IStockChangeForEditionMapper mapper, IAuditEventDAO auditory, IWarehouseDocumentService service)
		{
			this.repository = repository;
			this.mapper = mapper;
			this.auditory = auditory;
			this.service = service;
		}

		protected override AbstractMessage Process(UndoSendStockChangeRequest request)
		{
			// A dedicated check for undoing, separate from the one for sending, runs before
			// anything is loaded.
			service.AssertUserCanUndoSendStockChange(request.Sender.UserId.Value, request.StockChangeId);
			var stockChange = repository.GetForModification(request.StockChangeId);
			stockChange.UndoSend();
			// Updated runs after UndoSend, so it acts on the reverted state.
			stockChange.Updated();
			// The audit entry is registered after the undo, so its details show the stock change
			// as no longer sent.
			auditory.Register(Audit.Event(AuditEventType.StockChange_UndoSend, request).
				Text(Res.Msg.MSG_STOCK_CHANGE_UNDO_SEND, Audit.String(stockChange)).
				Details(Audit.Details(stockChange)));
			return new UndoSendStockChangeResponse
			{
				Data = mapper.Map(stockChange, request.Sender.UserId.Value)
			};
		}
	}
}
