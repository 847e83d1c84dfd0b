/*
 * Lists the training sessions whose close dates fall in the requested range, limited to the given
 * POS groups, and returns them as DTOs. The repository does the filtering, and this handler only
 * maps each session through the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetTrainingSessionsHandler : AutoCommitMessageHandler<GetTrainingSessionsRequest>
    {
        private readonly ITrainingSessionRepository repository;
        private readonly IMapper<TrainingSession, TrainingSessionDTO> mapper;

        public GetTrainingSessionsHandler(ITrainingSessionRepository repository, IMapper<TrainingSession, TrainingSessionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetTrainingSessionsRequest request)
        {
            // ToArray runs the query and every mapping here, before the response is built. If no
            // session matches, the response gets an empty array.
            var dtos = repository
                .GetBetweenCloseDates(request.FromCloseDate, request.ToCloseDate, request.PosGroupIds)
                .Select(x => mapper.Map(x))
                .ToArray();

            return new GetTrainingSessionsResponse
            {
                Sessions = dtos,
            };
        }
    }
}
