/*
 * Lists the email accounts that the data-by-user service resolves for the user who sent the
 * request, each mapped to a list DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class GetEmailAccountsByUserHandler : AutoCommitMessageHandler<GetEmailAccountsByUserRequest>
    {
        private readonly IDataByUserService dataByUser;
        private readonly IMapper<EmailAccount, EmailAccountInListDTO> mapper;

        public GetEmailAccountsByUserHandler(IMapper<EmailAccount, EmailAccountInListDTO> mapper, IDataByUserService dataByUser)
        {
            this.mapper = mapper;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetEmailAccountsByUserRequest request)
        {
            // UserId is nullable, and .Value throws InvalidOperationException when the sender has
            // no user id, so this handler needs an identified sender. ToArray forces the mapping
            // before the response is built.
            var dtos = dataByUser.GetEmailAccounts(request.Sender.UserId.Value)
                .Select(mapper.Map)
                .ToArray();

            return new GetEmailAccountsByUserResponse
                   {
                       All = dtos
                   };
        }
    }
}
