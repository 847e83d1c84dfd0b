/*
 * Checks a POS edition DTO with the injected validator and sends back every message it produced as
 * a notification DTO, without loading or saving anything.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointOfSales
{
    public class ValidatePosHandler : AbstractMessageHandler<ValidatePosRequest>
    {
        private readonly IPosForEditionDTOValidator validator;

        public ValidatePosHandler(IPosForEditionDTOValidator validator)
        {
            this.validator = validator;
        }

        public override AbstractMessage Handle(ValidatePosRequest message)
        {
            var notification = validator.Validate(message.Data);

            var response = new ValidatePosResponse();

            // Each validator message is flattened into a NotificationMessageDTO with only its text
            // and property name, so the client can tie every message to a field of the form.
            response.Notification = new NotificationDTO()
            {
                Messages = notification.GetAllMessages().Select(x => new NotificationMessageDTO()
                {
                    MessageText = x.MessageText,
                    PropertyName = x.PropertyName
                }).ToArray()
            };
            return response;
        }
    }
}
