/*
 * Prepares a copy of an existing email account for editing. The account is loaded and mapped to an
 * edition DTO, and only the DTO is changed so that it no longer carries the source's id or its
 * unchanged name. The stored account is left as it is and no new account is saved here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class DuplicateEmailAccountHandler : AutoCommitMessageHandler<DuplicateEmailAccountRequest>
	{
		private readonly IEmailAccountRepository repository;
		private readonly IMapper<EmailAccount, EmailAccountForEditionDTO> mapper;

		public DuplicateEmailAccountHandler(IEmailAccountRepository repository, IMapper<EmailAccount, EmailAccountForEditionDTO> mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(DuplicateEmailAccountRequest request)
		{
			var emailAccount = this.repository.FindById(request.Id);

			var dto = this.mapper.Map(emailAccount);
			// Clearing Id to 0 detaches the DTO from the source account's identifier.
			dto.Id = 0;
			// The name is rewritten through the GetCopyOfText extension, the same step
			// DuplicateEmailingHandler applies to Subject.
			dto.Name = dto.Name.GetCopyOfText();

			var response = new DuplicateEmailAccountResponse();
			response.Data = dto;

			return response;
		}
	}
}
