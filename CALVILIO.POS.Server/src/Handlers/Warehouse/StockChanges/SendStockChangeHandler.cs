/*
 * Marks a stock change as sent. It checks that the user may send it, loads it for modification,
 * calls Send and then Updated, registers an audit event, and returns the stock change mapped for
 * editing by that user.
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
	public class SendStockChangeHandler : AutoCommitMessageHandler<SendStockChangeRequest>
	{
		private readonly IStockChangeRepository repository;
		private readonly IStockChangeForEditionMapper mapper;
		private readonly IAuditEventDAO auditory;
		private readonly IWarehouseDocumentService service;

		public SendStockChangeHandler(IStockChangeRepository repository, IStockChangeForEditionMapper mapper, IAuditEventDAO auditory, IWarehouseDocumentService service)
		{
			this.repository = repository;
			this.mapper = mapper;
			this.auditory = auditory;
			this.service = service;
		}

		protected override AbstractMessage Process(SendStockChangeRequest request)
		{
			// The permission check runs before the stock change is loaded or changed.
			service.AssertUserCanSendStockChange(request.Sender.UserId.Value, request.StockChangeId);
			var stockChange = repository.GetForModification(request.StockChangeId);
			stockChange.Send();
			// Updated runs after Send, so it acts on the sent state.
			stockChange.Updated();
			// The audit event is registered after both calls, so its details describe the stock
			// change as sent.
			auditory.Register(Audit.Event(AuditEventType.StockChange_Send, request).
				Text(Res.Msg.MSG_STOCK_CHANGE_SEND, Audit.String(stockChange)).
				Details(Audit.Details(stockChange)));
			return new SendStockChangeResponse
			{
				Data = mapper.Map(stockChange, request.Sender.UserId.Value)
			};
		}
	}
}
