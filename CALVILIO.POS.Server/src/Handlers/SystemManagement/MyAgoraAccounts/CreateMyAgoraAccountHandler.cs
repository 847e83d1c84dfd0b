/*
 * Answers a create-account request by mapping a freshly constructed MyAgoraAccount to its edition
 * DTO and returning it in a CreateMyAgoraAccountResponse; the request itself is not read.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    /// <summary>
    /// Returns the defaults of a blank account for the editor; nothing is persisted.
    /// </summary>
    public class CreateMyAgoraAccountHandler : AutoCommitMessageHandler<CreateMyAgoraAccountRequest>
    {
        private readonly IMapper<MyAgoraAccount, MyAgoraAccountForEditionDTO> mapper;

        public CreateMyAgoraAccountHandler(IMapper<MyAgoraAccount, MyAgoraAccountForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateMyAgoraAccountRequest request)
        {
            // Saving a new account uses the email-and-password constructor instead, so the
            // editor's starting values come only from this parameterless constructor and the
            // mapper.
            var dto = this.mapper.Map(new MyAgoraAccount());

            return new CreateMyAgoraAccountResponse { Data = dto };
        }
    }
}
