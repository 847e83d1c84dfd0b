using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for <see cref="Emailing"/> entities.
    /// </summary>
    public class GetEmailingStatsHandler : AutoCommitMessageHandler<GetEmailingStatsRequest>
    {
        private readonly IEmailingRepository repository = null;
        private readonly IMapper<Emailing, Bus.Mailing.DTOs.EmailingStatsDTO> mapper = null;

        /// <summary>
        /// Base constructor for GetEmailingStats handlers.
        /// </summary>
        /// <param name="repository">Emailing repository.</param>
        /// <param name="mapper">Mapper.</param>
        public GetEmailingStatsHandler(IEmailingRepository repository, IMapper<Emailing, Bus.Mailing.DTOs.EmailingStatsDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(GetEmailingStatsRequest request)
        {

            // The campaign is looked up by id and mapped straight to stats; an unknown id is
            // passed to the mapper unchecked.
            Bus.Mailing.DTOs.EmailingStatsDTO stats = this.mapper.Map(this.repository.FindById(request.EmailingId));
            // The response holds just the stats DTO.
            return new GetEmailingStatsResponse() { Stats = stats };
        }
    }
}
