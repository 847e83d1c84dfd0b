/*
 * Checks POS group edition data without saving it. The request data goes to the group validator,
 * and each message it reports is copied, with its property name and text, into the notification
 * DTO of the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    public class ValidatePosGroupHandler : AutoCommitMessageHandler<ValidatePosGroupRequest>
    {
        private readonly IPosGroupValidator validator;

        public ValidatePosGroupHandler(IPosGroupValidator validator)
        {
            this.validator = validator;
        }

        protected override AbstractMessage Process(ValidatePosGroupRequest request)
        {
            // The validator receives the request's DTO as it stands; this handler does no trimming
            // or defaulting first.
            var notification = this.validator.Validate(request.Data);

            return new ValidatePosGroupResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = notification.GetAllMessages().Select(x => new NotificationMessageDTO
                    {
                        PropertyName = x.PropertyName,
                        MessageText = x.MessageText
                    }).ToArray()
                }
            };
        }
    }
}
