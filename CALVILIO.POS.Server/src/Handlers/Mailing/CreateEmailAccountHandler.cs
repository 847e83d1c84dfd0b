/*
 * Supplies the starting data for a new email account. A freshly constructed, unsaved EmailAccount
 * is mapped to its edition DTO and returned, so the DTO's defaults come from that constructor and
 * the mapper. Nothing is added to a repository, so this request stores no account.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class CreateEmailAccountHandler : AutoCommitMessageHandler<CreateEmailAccountRequest>
	{
		private readonly IMapper<EmailAccount, EmailAccountForEditionDTO> mapper;

		public CreateEmailAccountHandler(IMapper<EmailAccount, EmailAccountForEditionDTO> mapper)
		{
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(CreateEmailAccountRequest request)
		{
			EmailAccountForEditionDTO dto = this.mapper.Map(new EmailAccount());

			var response = new CreateEmailAccountResponse();

			response.Data = dto;

			return response;
		}
	}
}
