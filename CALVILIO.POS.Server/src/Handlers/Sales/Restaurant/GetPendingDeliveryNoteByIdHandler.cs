/*
 * Returns one pending delivery note by id. The request's IsTrainingMode flag is passed to the DAO
 * with the id, and the DAO's result goes into the response unchanged.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetPendingDeliveryNoteByIdHandler : AutoCommitMessageHandler<GetPendingDeliveryNoteByIdRequest>
	{
		private readonly IDeliveryNoteDAO dao;

		public GetPendingDeliveryNoteByIdHandler(IDeliveryNoteDAO dao)
		{
			this.dao = dao;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetPendingDeliveryNoteByIdRequest request)
		{
			return new GetPendingDeliveryNoteByIdResponse() { DeliveryNote = dao.FindPendingById(request.DeliveryNoteId, request.IsTrainingMode) };
		}
	}
}
