/*
 * Runs the workplace validator on the submitted data and returns each gathered message as a
 * notification DTO carrying its text and property name, so the client can tie each message to a
 * field.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class ValidateWorkplaceHandler : AutoCommitMessageHandler<ValidateWorkplaceRequest>
{
    private readonly IWorkplaceValidator validator;

    public ValidateWorkplaceHandler(IWorkplaceValidator validator)
    {
        this.validator = validator;
    }

    protected override AbstractMessage Process(ValidateWorkplaceRequest request)
    {
        // An empty array means the validator reported nothing; the response is built the same way
        // in either case.
        var messages = validator.Validate(request.Data)
            .GetAllMessages()
            .Select(x => new NotificationMessageDTO { MessageText = x.MessageText, PropertyName = x.PropertyName })
            .ToArray();

        return new ValidateWorkplaceResponse { Notification = new NotificationDTO { Messages = messages } };
    }
}
