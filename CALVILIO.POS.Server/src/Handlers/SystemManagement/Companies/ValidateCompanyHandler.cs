/*
 * Checks a company form before saving: CIF and fiscal name must not be blank. Each failing field
 * adds one notification with the property name and a localized message. The response always
 * carries a notification, and its message array is empty when both fields pass.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Companies;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;

public class ValidateCompanyHandler : AbstractMessageHandler<ValidateCompanyRequest>
{
    public override AbstractMessage Handle(ValidateCompanyRequest message)
    {
        List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

        // Trimming first makes a whitespace-only value count as empty. Trim also requires Cif and
        // FiscalName to be non-null.
        if (string.IsNullOrEmpty(message.Data.Cif.Trim()))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = nameof(message.Data.Cif),
                MessageText = Localize.Text(Res.Msg.MSG_CIF_CANNOT_BE_EMPTY)
            });
        }

        if (string.IsNullOrEmpty(message.Data.FiscalName.Trim()))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = nameof(message.Data.FiscalName),
                MessageText = Localize.Text(Res.Msg.MSG_FISCAL_NAME_CANNOT_BE_EMPTY)
            });
        }

        var response = new ValidateCompanyResponse();
        response.Notification = new NotificationDTO
        {
            Messages = messages.ToArray()
        };

        return response;
    }
}
