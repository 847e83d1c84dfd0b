/*
 * Prepares a copy of an existing emailing for editing. The emailing is loaded and mapped with the
 * requesting user's id, and then only the DTO is changed. Its Id is cleared and its subject
 * rewritten, while the stored emailing is left unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
	public class DuplicateEmailingHandler : AutoCommitMessageHandler<DuplicateEmailingRequest>
	{
		private readonly IEmailingRepository repository;
		private readonly IEmailingForEditionMapper mapper;

		public DuplicateEmailingHandler(IEmailingRepository repository, IEmailingForEditionMapper mapper)
		{
			this.repository = repository;
			this.mapper = mapper;
		}

		protected override AbstractMessage Process(DuplicateEmailingRequest request)
		{
			Emailing emailing = this.repository.FindById(request.Id);

			// UserId.Value throws InvalidOperationException when the sender has no user id.
			EmailingForEditionDTO dto = this.mapper.Map(emailing, request.Sender.UserId.Value);
			dto.Id = 0;
			// Subject goes through the same GetCopyOfText extension that
			// DuplicateEmailAccountHandler applies to Name.
			dto.Subject = dto.Subject.GetCopyOfText();

			var response = new DuplicateEmailingResponse();

			response.Data = dto;

			return response;
		}
	}
}
