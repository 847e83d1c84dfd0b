/*
 * Validates a profile name and returns the problems found. A null or blank name yields an
 * empty-name message. Otherwise the trimmed name is compared, ignoring case, against every stored
 * profile name. A match with another profile yields a duplicate message. The messages go back in a
 * notification, and nothing is saved.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.UserProfiles
{
    /// <summary>
    /// Checks a profile name before saving and returns the problems found; an empty list means the
    /// name is accepted.
    /// </summary>
    public class ValidateUserProfileHandler : AutoCommitMessageHandler<ValidateUserProfileRequest>
    {
        private readonly IUserProfileRepository repository;

        public ValidateUserProfileHandler ( IUserProfileRepository repository )
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process ( ValidateUserProfileRequest request )
        {
            // At most one message is added, because the duplicate check runs only when the name is
            // not empty.
            var messages = new List<NotificationMessageDTO>();
            // A name made only of spaces counts as empty.
            if ( request.Data.Name == null || string.IsNullOrEmpty ( request.Data.Name.Trim() ) )
            {
                messages.Add ( new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text ( Msg.MSG_USER_PROFILE_NANE_CANNOT_BE_EMPTY ) } );
            }
            else if ( this.repository.FindAll().Any ( c => c.Name.ToLower() == request.Data.Name.Trim().ToLower() && ! ( request.Data.Id == c.Id ) ) )
                messages.Add ( new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text ( Msg.MSG_USER_PROFILE_NAME_DUPLICATED ) } );

            // In the duplicate check, a stored "Bar" matches a request name of " bar ". It is not
            // reported when the request id equals that profile's id, so a profile may keep its own
            // name. Stored names are lowercased but not trimmed.
            return new ValidateUserProfileResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
        }
    }
}
