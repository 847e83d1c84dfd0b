/*
 * Searches pending delivery notes by free text and returns the matches as an array, with training
 * mode taken from the sending user's stored trainee flag.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetPendingDeliveryNotesByTextHandler : AutoCommitMessageHandler<GetPendingDeliveryNotesByTextRequest>
	{
		private readonly IDeliveryNoteDAO dao;
		private readonly IUserRepository userRepository;

		public GetPendingDeliveryNotesByTextHandler(IDeliveryNoteDAO dao, IUserRepository userRepository)
		{
			this.dao = dao;
			this.userRepository = userRepository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetPendingDeliveryNotesByTextRequest request)
		{
			// Here training mode comes from the user's IsTrainee flag, not from the request as in
			// the by-id lookup. Sender.UserId must have a value.
			var user = userRepository.FindById(request.Sender.UserId.Value);
			return new GetPendingDeliveryNotesByTextResponse
			{
				DeliveryNotes = dao.FindPendingByText(request.Text, user.IsTrainee).ToArray()
			};
		}
	}
}
