/*
 * Deletes one user on behalf of the sender, guarded by the sender's CanDelete rule, then records
 * an audit event and checks that an administrator still exists. CanDeleteUserHandler runs similar
 * checks beforehand so the client can explain a refusal; here they act as guards around the actual
 * delete.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class DeleteUserHandler : AutoCommitMessageHandler<DeleteUserRequest>
    {
        private readonly IUserRepository userRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteUserHandler(IUserRepository userRepository, IAuditEventDAO auditory)
        {
            this.userRepository = userRepository;
            this.auditory = auditory;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(DeleteUserRequest message)
        {
            var current = this.userRepository.FindById(message.Sender.UserId.Value);
            var user = this.userRepository.FindById(message.Id);
            Check.Ensure(
                    current.CanDelete(user),
                    "Alguien ha intentado borrar un usuario que no debería");
            this.userRepository.Delete(user);
            this.auditory.Register(Event(AuditEventType.User_Delete, message)
                .Text(Res.Msg.MSG_USER_DELETED, String(user)));
            // Runs after the delete so the removed user no longer counts toward the administrators
            // it looks for.
            this.userRepository.AssertExistsAtLeastOneAdminUser();

            return new DeleteUserResponse();
        }
    }
}
