/*
 * Tells the client which command a custom action button runs and whether the sending user may run
 * it. It looks up the sender's user and the button by its action id, then checks whether the
 * user's profile holds the button's permission. The button data is returned even when the
 * permission is missing, so the caller is the one that enforces the HasPermission flag.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class GetCustomActionButtonCommandHandler : AutoCommitMessageHandler<GetCustomActionButtonCommandRequest>
    {
        private readonly ICustomActionButtonRepository buttonRepository;
        private readonly IUserRepository userRepository;

        public GetCustomActionButtonCommandHandler(ICustomActionButtonRepository buttonRepository, IUserRepository userRepository)
        {
            this.buttonRepository = buttonRepository;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(GetCustomActionButtonCommandRequest request)
        {
            // The user id is read through .Value, so the request must carry a sender with a user
            // id.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            var button = buttonRepository.FindByActionId(request.ActionId);

            // This is a plain membership test on the profile's custom permissions, compared
            // against the permission object held by the button.
            var hasPermission = user.Profile.GetCustomPermissions().Contains(button.Permission);

            // Every button field is copied whatever hasPermission is; only the flag tells the two
            // cases apart.
            return new GetCustomActionButtonCommandResponse
            {
                Command = new Bus.SystemManagement.DTOs.CustomActionButtonCommandDTO
                {
                    CommandValue = button.Command,
                    HasPermission = hasPermission,
                    ActionType = button.ActionType,
                    ArgumentId = button.ArgumentId,
                    IsAdvancedDirectPayment = button.AllowAdvancedDirectPayment,
                    ShowUrlInEmbeddedViewer = button.ShowUrlInEmbeddedViewer,
                }
            };
        }

    }
}
