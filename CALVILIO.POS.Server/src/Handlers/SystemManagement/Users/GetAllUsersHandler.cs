/*
 * Lists every user as list DTOs inside an explicit transaction, with no permission filtering,
 * unlike GetAllEditableUsersHandler.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class GetAllUsersHandler : AbstractMessageHandler<GetAllUsersRequest>
    {
        private readonly IUserRepository repository;
        private readonly IMapper<User, UserInListDTO> mapper;

        public GetAllUsersHandler(IUserRepository repository, IMapper<User, UserInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(GetAllUsersRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // Select is deferred, so nothing is mapped until ToArray on the next line.
                var list = this.repository.FindAll()
                                    .Select(user => this.mapper.Map(user));
                var response = new GetAllUsersResponse { All = list.ToArray() };
                // Commit comes after ToArray so all mapping, including any lazy loads, happens
                // inside the open transaction.
                tx.Commit();

                return response;
            }
        }
    }
}
