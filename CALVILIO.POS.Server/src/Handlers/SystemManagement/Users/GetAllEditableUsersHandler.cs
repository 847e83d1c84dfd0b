/*
 * Lists the users the sender may manage, keeping each user the sender can either edit or delete
 * and mapping them to list DTOs.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class GetAllEditableUsersHandler : AutoCommitMessageHandler<GetAllEditableUsersRequest>
    {
        private readonly IUserRepository repository;
        private readonly IMapper<User, UserInListDTO> mapper;

        public GetAllEditableUsersHandler(IUserRepository repository, IMapper<User, UserInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetAllEditableUsersRequest request)
        {
            var editor = this.repository.FindById(request.Sender.UserId.Value);
            // A user is kept if either rule passes, so one the sender can delete but not edit
            // still appears; the sender's own record is judged by the same rules.
            var list = this.repository.FindAll()
                                .Where(user => editor.CanEdit(user) ||
                                               editor.CanDelete(user))
                                .Select(user => this.mapper.Map(user));
            // ToArray forces the deferred filter and mapping to run now, inside this handler's
            // processing.
            return new GetAllEditableUsersResponse { All = list.ToArray() };
        }
    }
}
