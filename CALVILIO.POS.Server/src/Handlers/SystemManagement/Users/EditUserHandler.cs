/*
 * Loads one user by id and returns its edition DTO for the client form, mapping inside an explicit
 * transaction that is committed once the DTO is built.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class EditUserHandler : AbstractMessageHandler<EditUserRequest>
    {
        private readonly IUserRepository repository;
        private readonly IMapper<User, UserForEditionDTO> mapper;

        public EditUserHandler(IUserRepository repository, IMapper<User, UserForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(EditUserRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var user = this.repository.FindById(message.Id);
                // Mapping happens before Commit, so any lazily loaded data the DTO needs is read
                // while the transaction is open; no permission check is made here.
                var dto = this.mapper.Map(user);
                tx.Commit();

                return new EditUserResponse { Data = dto };
            }
        }
    }
}
