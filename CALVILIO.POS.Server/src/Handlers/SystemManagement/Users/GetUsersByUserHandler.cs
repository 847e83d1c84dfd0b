/*
 * Returns the users tied to the sender as list DTOs, leaving which users qualify entirely to the
 * data-by-user service keyed by the sender's user id.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class GetUsersByUserHandler : AutoCommitMessageHandler<GetUsersByUserRequest>
    {
        private readonly IDataByUserService dataByUser;
        private readonly IMapper<User, UserInListDTO> mapper;

        public GetUsersByUserHandler(IMapper<User, UserInListDTO> mapper, IDataByUserService dataByUser)
        {
            this.mapper = mapper;
            this.dataByUser = dataByUser;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetUsersByUserRequest request)
        {
            // UserId.Value requires the request to carry a sender user id; the method group passes
            // each user straight to the mapper, and ToArray materializes the result before
            // returning.
            return new GetUsersByUserResponse
            {
                All = this.dataByUser
                          .GetUsers(request.Sender.UserId.Value)
                          .Select(this.mapper.Map)
                          .ToArray()
            };
        }
    }
}
