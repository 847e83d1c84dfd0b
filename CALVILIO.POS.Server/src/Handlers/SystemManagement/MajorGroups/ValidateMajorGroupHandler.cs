/*
 * Checks a major group edit DTO before it is saved and returns notification messages tied to the
 * Name property. A message is added if the trimmed default name is empty, or otherwise if another
 * group already has that name ignoring case. An empty Messages array means the DTO passed both
 * checks.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.MajorGroups
{
    public class ValidateMajorGroupHandler : AutoCommitMessageHandler<ValidateMajorGroupRequest>
    {
        private readonly IMajorGroupRepository repository;

        public ValidateMajorGroupHandler(IMajorGroupRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateMajorGroupRequest request)
        {
            var dto = request.Data;
            var messages = new List<NotificationMessageDTO>();
            // All groups are loaded and searched in memory with Any. A DTO with Id 0 is compared
            // against every group whose Id is not 0.
            var majorGroups = repository.FindAll();

            // The empty check runs first and the uniqueness check sits in its else branch, so at
            // most one message is returned. Whitespace-only names such as "  " count as empty.
            if (string.IsNullOrEmpty(dto.Name.DefaultValue.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.Name),
                    MessageText = Localize.Text(Res.Msg.MSG_MAJOR_GROUP_NAME_SHOULD_NOT_BE_EMPTY)
                });
            }
            else if (majorGroups.Any(n => n.Name.ToLower() == dto.Name.DefaultValue.Trim().ToLower() && n.Id != dto.Id))
            {
                // Both names are lowercased, but only the DTO name is trimmed, and the group with
                // the same Id is skipped so an edited group does not clash with itself. For
                // example, saving "Drinks " as Id 5 fails when Id 3 is named "drinks", but not
                // when only Id 5 has that name.
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.Name),
                    MessageText = Localize.Text(Res.Msg.MSG_MAJOR_GROUP_NAME_SHOULD_BE_UNIQUE)
                });
            }

            return new ValidateMajorGroupResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }

    }
}
