/*
 * Returns the text of every configured line cancellation reason as a string array, ordered by
 * priority.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetLineCancellationReasonsHandler : AutoCommitMessageHandler<GetLineCancellationReasonsRequest>
	{
		private readonly ILineCancellationReasonRepository repository;

		public GetLineCancellationReasonsHandler(ILineCancellationReasonRepository repository)
		{
			this.repository = repository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetLineCancellationReasonsRequest request)
		{
			
			// OrderBy sorts ascending and is stable, so lower Priority values come first and
			// reasons with equal priority keep the order FindAll gave them; only Text reaches the
			// client.
			var reasons = repository.FindAll().OrderBy(x => x.Priority).Select(x => x.Text);
			return new GetLineCancellationReasonsResponse()
			{
				Reasons = reasons.ToArray()
			};
		}
	}
}
