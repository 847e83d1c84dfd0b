/*
 * Builds the list of reasons a client can pick when recording a loss: configured cancellation
 * reasons flagged GenerateLoss, by ascending priority, followed by one localized custom option.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
	public class GetLossReasonsHandler : AutoCommitMessageHandler<GetLossReasonsRequest>
	{
		private readonly ILineCancellationReasonRepository repository;

		public GetLossReasonsHandler(ILineCancellationReasonRepository repository)
		{
			this.repository = repository;
		}

		protected override Bus.Common.Messages.AbstractMessage Process(GetLossReasonsRequest request)
		{
			var reasonsFromConfig = repository.FindAll().Where(x => x.GenerateLoss).OrderBy(x => x.Priority).Select(x => x.Text).ToArray();
			// The localized custom option is always appended last, so the array is never empty
			// even when no reason is flagged; two flagged reasons give three entries.
			return new GetLossReasonsResponse() { Reasons = reasonsFromConfig.Concat(new[] { Localize.Text(Res.Msg.MSG_CUSTOM_OPTION) }).ToArray() };
		}
	}
}
