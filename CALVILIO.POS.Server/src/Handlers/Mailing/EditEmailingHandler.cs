using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for edition of <see cref="Emailing"/> entities.
    /// </summary>
    public class EditEmailingHandler : AutoCommitMessageHandler<EditEmailingRequest>
    {
        private readonly IEmailingRepository repository = null;
        private readonly IEmailingForEditionMapper mapper = null;

        /// <summary>
        /// Base constructor for Edit Emailing handlers.
        /// </summary>
        /// <param name="repository">Emailing repository.</param>
        /// <param name="mapper">Mapper.</param>
        public EditEmailingHandler(IEmailingRepository repository, IEmailingForEditionMapper mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(EditEmailingRequest request)
        {
            // The response object is returned with Data set from the mapped campaign.
            EditEmailingResponse response = new EditEmailingResponse();

            // An unknown id is not rejected here; the mapper receives whatever the repository
            // returns.
            Emailing emailing = this.repository.FindById(request.Id);
            // The mapper also gets the sender's user id; Value assumes every sender carries a user
            // id and throws if it is null.
            response.Data = this.mapper.Map(emailing, request.Sender.UserId.Value);

            return response;
        }
    }
}
