/*
 * Logs a user in by handing the login parameters to the session helper, together with a lookup
 * that checks the name and password. Success is reported only when the helper returns a session.
 * The helper's error text is passed through unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class LoginHandler : AutoCommitMessageHandler<LoginRequest>
    {
        private readonly ILoginSessionHelper helper;
        private readonly IUserRepository userRepository;

        public LoginHandler(
            IUserRepository userRepository,
            ILoginSessionHelper helper)
        {
            this.helper = helper;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(LoginRequest request)
        {
            string error;
            // FindUser is passed as a delegate, so the lookup runs only when, and as often as, the
            // helper calls it.
            var session = helper.TryGetSession(new LoginParams(request.Sender, request.UserName, request.DefaultLanguageCode, request.RestorePreviousSession, request.NotificationToken, FindUser), out error);
            return new LoginResponse {
                Session = session,
                Success = session != null,
                ErrorMessage = error
            };

            // Returns null both for an unknown name and for a wrong password, so the helper cannot
            // tell the two cases apart.
            Domain.Restaurant.User FindUser()
            {
                var user = userRepository.FindByName(request.UserName);
                if (user == null)
                {
                    return null;
                }

                // The stored password depends on the sender's machine type, so the same user may
                // need a different password on different kinds of terminal.
                var storedPassword = user.GetPasswordFor(request.Sender.MachineType.ToCommon());
                if (request.UserPassword != storedPassword)
                {
                    return null;
                }

                return user;
            }
        }
    }
}
