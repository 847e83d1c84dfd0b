using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for edition of <see cref="EmailAccount"/> entities.
    /// </summary>
    public class EditEmailAccountHandler : AutoCommitMessageHandler<EditEmailAccountRequest>
    {
        private readonly IEmailAccountRepository repository = null;
        private readonly IMapper<EmailAccount, EmailAccountForEditionDTO> mapper = null;

        /// <summary>
        /// Base constructor for Edit Email Account handlers.
        /// </summary>
        /// <param name="repository">Email account repository.</param>
        /// <param name="mapper">Mapper.</param>
        public EditEmailAccountHandler(IEmailAccountRepository repository, IMapper<EmailAccount, EmailAccountForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(EditEmailAccountRequest request)
        {
            // The response is created first and only filled with Data once the lookup and mapping
            // have run.
            EditEmailAccountResponse response = new EditEmailAccountResponse();

            // The id comes straight from the request; whatever FindById returns, including null
            // for an unknown id, is passed to the mapper unchecked.
            EmailAccount account = this.repository.FindById(request.Id);
            // The edition DTO is built from the stored entity, so the client edits persisted
            // values rather than anything it sent.
            response.Data = this.mapper.Map(account);

            return response;
        }
    }
}
