/*
 * Checks a time frame group's edit DTO before saving and returns any problems as notification
 * messages tied to the Name property. Process collects what ValidateName yields and wraps it in a
 * NotificationDTO. An empty message array means the name passed both rules. The two rules are
 * independent, so both messages can appear together.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.TimeFrameGroups
{
    public class ValidateTimeFrameGroupHandler : AutoCommitMessageHandler<ValidateTimeFrameGroupRequest>

    {
        private readonly ITimeFrameGroupRepository repository;

        public ValidateTimeFrameGroupHandler(ITimeFrameGroupRepository repository)
        {
            this.repository = repository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(ValidateTimeFrameGroupRequest request)
        {
            var errors = new List<NotificationMessageDTO>();
            errors.AddRange(ValidateName(request.Data));
            return new ValidateTimeFrameGroupResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = errors.ToArray()
                }
            };
        }

        private IEnumerable<NotificationMessageDTO> ValidateName(TimeFrameGroupForEditionDTO data)
        {
            var notifications = new List<NotificationMessageDTO>();
            // Trim runs first, so a name made only of spaces counts as empty. A null Name throws
            // here instead of producing a message.
            if (string.IsNullOrEmpty(data.Name.Trim()))
                notifications.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_NOT_BE_EMPTY)
                });
            // Both sides are lowered before comparison, so the uniqueness check ignores case. The
            // incoming name is trimmed but stored names are not; for example, a stored "Lunch"
            // clashes with "  lunch ". The Id test skips the group being edited, so re-saving a
            // group under its own name passes.
            if (repository.FindAll().Any(s => s.Name.ToLower() == data.Name.Trim().ToLower() && s.Id != data.Id))
                notifications.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_TIME_FRAME_GROUP_NAME_MUST_BE_UNIQUE)
                });
            return notifications;
        }
    }
}
