/*
 * Supplies the starting data for a new emailing. A freshly constructed Emailing is mapped to its
 * edition DTO together with the requesting user's id, and nothing is stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class CreateEmailingHandler : AutoCommitMessageHandler<CreateEmailingRequest>
	{
		private readonly IEmailingForEditionMapper mapper;

		public CreateEmailingHandler(IEmailingForEditionMapper mapper)
		{
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(CreateEmailingRequest request)
		{
			var response = new CreateEmailingResponse();

			// UserId.Value throws InvalidOperationException when the sender has no user id, so
			// this request needs an identified user.
			response.Data = this.mapper.Map(new Emailing(), request.Sender.UserId.Value);

			return response;
		}
	}
}
