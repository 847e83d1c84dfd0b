/*
 * Builds the edition DTO for a copy of an existing user without creating anything: it maps the
 * original, then clears or marks the fields that must differ so the client can save it as a new
 * user.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class DuplicateUserHandler : AbstractMessageHandler<DuplicateUserRequest>
    {
        private readonly IUserRepository repository;
        private readonly IMapper<User, UserForEditionDTO> mapper;

        public DuplicateUserHandler(IUserRepository repository, IMapper<User, UserForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(DuplicateUserRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var original = this.repository.FindById(message.Id);
                var dto = this.mapper.Map(original);
                // Id zero makes CanEditUserHandler and a later save treat the copy as a new user.
                dto.Id = 0;
                dto.Name = dto.Name.GetCopyOfText();
                // Password, both card numbers and fingerprints are cleared rather than copied, so
                // the copy starts with no credentials of its own.
                dto.Password = string.Empty;
                dto.Style.Text = dto.Style.Text.MarkAsCopy();
                dto.CardNumber = string.Empty;
                dto.CardNumber2 = string.Empty;
                dto.Fingerprints = new Bus.Sales.Tickets.DTOs.FingerprintDTO[0];
                // Rolling back discards anything the read or mapping may have touched, since
                // nothing here is meant to persist.
                tx.Rollback();
                return new DuplicateUserResponse { Data = dto };
            }
        }
    }
}
