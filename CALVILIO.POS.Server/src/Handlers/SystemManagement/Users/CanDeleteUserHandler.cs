/*
 * Answers whether the sender may delete one user, without deleting anything, by running three
 * checks in order and returning the first refusal with its localized reason. The sender's own
 * CanDelete rule on the target comes first, then whether another administrator would remain, then
 * whether an internal supplier still references the user. Only when all three pass does it answer
 * true with an empty reason.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class CanDeleteUserHandler : AutoCommitMessageHandler<CanDeleteUserRequest>
    {
        private readonly IUserRepository repository;
        private readonly IInternalSupplierRepository internalSupplierRepository;

        public CanDeleteUserHandler(IUserRepository repository, IInternalSupplierRepository internalSupplierRepository)
        {
            this.repository = repository;
            this.internalSupplierRepository = internalSupplierRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(CanDeleteUserRequest request)
        {
            var currentUser = this.repository.FindById(request.Sender.UserId.Value);
            var toDelete = this.repository.FindById(request.Id);

            if (!currentUser.CanDelete(toDelete, out var reason))
            {
                return new CanDeleteUserResponse { CanBeDeleted = false, Reason = reason };
            }

            // Looks for administrators other than the target among all users: if users 3 and 7 are
            // the only admins and request.Id is 7, user 3 keeps this true; if 7 is the sole admin,
            // the deletion is refused.
            if (!this.repository.FindAll().Any(x => x.Id != request.Id && x.Profile.IsAdmin))
            {
                return new CanDeleteUserResponse
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_USER_MUST_BE_ADMINISTRATOR)
                };
            }

            if (this.internalSupplierRepository.FindAll().Any(x => x.User.Id == toDelete.Id))
            {
                return new CanDeleteUserResponse
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_USER_IS_USED_IN_INTERNAL_SUPPLIER, toDelete.Name)
                };
            }

            return new CanDeleteUserResponse { CanBeDeleted = true, Reason = string.Empty };
        }
    }
}
