/*
 * Validates a category schedule without touching storage. It flags equal start and end times and a
 * schedule with no weekday selected, collecting both messages when both conditions apply.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using System.Collections.Generic;
using CommonRes = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Categories
{
    public class ValidateCategoryScheduleHandler : AbstractMessageHandler<ValidateCategoryScheduleRequest>
    {
        public override AbstractMessage Handle(ValidateCategoryScheduleRequest message)
        {
            List<NotificationMessageDTO> notifications = [];

            // Only exact equality is flagged, and the message goes on EndTime. An end earlier than
            // the start is not reported by this handler.
            if (message.Data.StartTime.Equals(message.Data.EndTime))
            {
                notifications.Add(new NotificationMessageDTO()
                {
                    PropertyName = "EndTime",
                    MessageText = Localize.Text(CommonRes.Msg.MSG_START_AND_END_TIME_MUST_BE_DIFFERENT)
                });
            }

            // The check fails only when all seven day flags are false. Selecting any single day,
            // even just Sunday, passes, and the message is attached to the Monday property.
            if (!message.Data.Monday && !message.Data.Tuesday && !message.Data.Wednesday && !message.Data.Thursday &&
                !message.Data.Friday && !message.Data.Sunday && !message.Data.Saturday)
            {
                notifications.Add(new NotificationMessageDTO()
                {
                    PropertyName = "Monday",
                    MessageText = Localize.Text(CommonRes.Msg.MSG_AT_LEAST_ONE_DAY_MUST_BE_SELECTED)
                });
            }

            // The collection expression copies the list into the Messages array, so an empty array
            // means the schedule passed.
            return new ValidateCategoryScheduleResponse()
            {
                Notification = new NotificationDTO()
                {
                    Messages = [.. notifications],
                }
            };
        }
    }
}
