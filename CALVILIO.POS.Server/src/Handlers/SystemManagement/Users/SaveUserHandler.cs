/*
 * Saves a user from its edition DTO on behalf of the sender. It detaches the sender's own entity
 * from the session, maps the DTO to a User, saves it, synchronizes its style text, and records an
 * audit event. It then checks that an administrator remains and that the sender was allowed to
 * edit the result. The permission check runs last, against the saved entity, so it sees the user
 * as the DTO left it.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Users
{
    public class SaveUserHandler : AutoCommitMessageHandler<SaveUserRequest>
    {
        private readonly IUserRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly IMapper<UserForEditionDTO, User> userMapper;
        private readonly IStyleService styleService;

        public SaveUserHandler(
                IUserRepository repository,
                IAuditEventDAO auditory,
                IMapper<UserForEditionDTO, User> userMapper,
                IStyleService styleService)
        {
            this.repository = repository;
            this.auditory = auditory;
            this.userMapper = userMapper;
            this.styleService = styleService;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(SaveUserRequest request)
        {
            var current = this.repository.FindById(request.Sender.UserId.Value);
            // Must run before mapping: once detached, current keeps the state it had when loaded
            // even if the mapper loads and changes the same user, which matters when senders edit
            // themselves.
            InitializeLazyCollectionsAndEvitUserFromSession(current);

            var toBeModified = this.userMapper.Map(request.Data);
            this.repository.Save(toBeModified);
            // Uses toBeModified.Id after Save, so the translation key refers to the saved user's
            // id, including one just assigned to a new user.
            this.styleService.Synchronize(
                    DBTranslationKeys.UserStyleText(toBeModified.Id),
                    request.Data.Style,
                    toBeModified.Style);
            this.auditory.Register(Event(AuditEventType.User_Save, request)
                .Text(Res.Msg.MSG_USER_SAVED, String(toBeModified))
                .Details(Details(toBeModified)));
            IUserRepositoryExtensions.AssertExistsAtLeastOneAdminUser(this.repository);
            // Uses the sender's pre-save state against the saved entity, so a sender cannot slip
            // past the rule by editing their own profile in the same request.
            Check.Ensure(
                    current.CanEdit(toBeModified),
                    "Alguien ha intentado crear un usuario que no debería");

            return new SaveUserResponse();
        }

        /// <summary>
        /// Reading ValidPosGroups forces that lazy collection to load; after Evict the entity is no
        /// longer attached to the session, so a collection left unloaded could not be fetched
        /// through it later.
        /// </summary>
        private static void InitializeLazyCollectionsAndEvitUserFromSession(User current)
        {
            // Inicializamos los que son Lazy para luego eliminar la sesión
            // y que sean los de la cache
            var dummy = current.ValidPosGroups.ToArray();

            UnitOfWork.CurrentSession.Evict(current);
        }
    }
}
