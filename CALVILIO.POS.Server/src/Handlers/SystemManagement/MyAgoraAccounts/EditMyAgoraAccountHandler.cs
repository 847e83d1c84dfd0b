/*
 * Loads one MyAgora account by id and returns it mapped to the edition DTO, so a client can fill
 * an edit form. Nothing is written: the handler only reads from the repository and maps.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    public class EditMyAgoraAccountHandler : AutoCommitMessageHandler<EditMyAgoraAccountRequest>
    {
        private readonly IMyAgoraAccountRepository repository;
        private readonly IMapper<MyAgoraAccount, MyAgoraAccountForEditionDTO> mapper;

        public EditMyAgoraAccountHandler(
            IMyAgoraAccountRepository repository,
            IMapper<MyAgoraAccount, MyAgoraAccountForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditMyAgoraAccountRequest request)
        {
            // Whatever FindById returns, null included, is passed straight to the mapper; no check
            // sits between the lookup and the mapping.
            var account = this.repository.FindById(request.Id);

            var dto = this.mapper.Map(account);
            
            return new EditMyAgoraAccountResponse { Data = dto };
        }
    }
}
