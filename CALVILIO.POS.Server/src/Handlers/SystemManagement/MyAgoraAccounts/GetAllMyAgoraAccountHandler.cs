/*
 * Lists every stored MyAgora account for display. Process reads all accounts from the repository,
 * converts each through the list-DTO mapper and returns them as one array.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class GetAllMyAgoraAccountHandler : AutoCommitMessageHandler<GetAllMyAgoraAccountsRequest>
    {
        private readonly IMyAgoraAccountRepository repository;
        private readonly IMapper<MyAgoraAccount, MyAgoraAccountInListDTO> mapper;

        public GetAllMyAgoraAccountHandler(
            IMyAgoraAccountRepository repository,
            IMapper<MyAgoraAccount, MyAgoraAccountInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllMyAgoraAccountsRequest request)
        {
            return new GetAllMyAgoraAccountsResponse
            {
                All = this.repository.FindAll().Select(this.mapper.Map).ToArray()
            };
        }
    }
}
