/*
 * Returns an editable form for a brand-new user by mapping a freshly constructed, unsaved User to
 * its edition DTO inside a transaction that is committed without saving anything.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class CreateUserHandler : AbstractMessageHandler<CreateUserRequest>
    {
        private readonly IMapper<User, UserForEditionDTO> mapper;

        public CreateUserHandler(IMapper<User, UserForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(CreateUserRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // The user is never added to a repository, so the DTO carries only the entity's
                // default values for the client to fill in.
                var user = new User();
                var dto = this.mapper.Map(user);
                tx.Commit();

                return new CreateUserResponse { Data = dto };
            }
        }
    }
}
