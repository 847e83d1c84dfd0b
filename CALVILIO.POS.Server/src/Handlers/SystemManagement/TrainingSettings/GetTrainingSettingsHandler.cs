/*
 * Builds the data for the training settings screen: every user, plus the users flagged IsTrainee,
 * both mapped to UserInListDTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TrainingSettings
{
    public class GetTrainingSettingsHandler : AutoCommitMessageHandler<GetTrainingSettingsRequest>
    {
        private readonly IUserRepository repository;
        private readonly IMapper<User, UserInListDTO> mapper;

        public GetTrainingSettingsHandler(IUserRepository repository, IMapper<User, UserInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetTrainingSettingsRequest request)
        {
            // Users are fetched once and filtered in memory. Each trainee therefore appears in
            // both arrays and is mapped once for each array. With no trainees, TrainingUsers is an
            // empty array.
            var users = repository.FindAll();
            return new GetTrainingSettingsResponse
            {
                Settings = new TrainingSettingsDTO
                {
                    ExistingUsers = users.Select(mapper.Map).ToArray(),
                    TrainingUsers = users.Where(x => x.IsTrainee).Select(mapper.Map).ToArray()
                }
            };
        }
    }
}
