/*
 * Checks an ESC/POS template DTO before saving and collects every problem found as a
 * NotificationMessageDTO keyed by property name. Checking does not stop at the first failure. It
 * covers the name (non-blank and unique among ESC/POS templates), the language, the configuration,
 * the text elements of the header and footer, and the digital menu required by the scan-and-pay QR
 * option. It returns the messages in a response, with an empty array when no check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class ValidateEscPosTemplateHandler : AbstractMessageHandler<ValidateEscPosTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;

    public ValidateEscPosTemplateHandler(IPrintTemplateRepository repository)
    {
        this.repository = repository;
    }

    public override AbstractMessage Handle(ValidateEscPosTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        EscPosTemplateForEditionDTO dto = message.Data;
        var messages = new List<NotificationMessageDTO>();
        // All stored ESC/POS templates are loaded once and used only by the name-uniqueness test
        // below.
        var templates = repository.FindAll<EscPosTemplate>();

        // The name is trimmed first, so a name of only spaces counts as empty.
        if (string.IsNullOrEmpty(dto.Name.Trim()))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_TEMPLATE_NAME_SHOULD_BE_NOT_BE_EMPTY) });
        }
        else if (templates.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_TEMPLATE_NAME_SHOULD_BE_UNIQUE) });
        }
        
        if (string.IsNullOrEmpty(dto.Language))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Language", MessageText = Localize.Text(Msg.MSG_TEMPLATE_LANGUAGE_IS_REQUIRED) });
        }

        // An empty Guid means no configuration was chosen.
        if (message.Data.Configuration.Id == Guid.Empty)
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "Configuration", MessageText = Localize.Text(Msg.MSG_TEMPLATE_BODY_SHOULD_NOT_BE_EMPTY) });
        }

        // Header and footer are checked separately, so each can add its own message.
        CheckInvalidChars("Header", message.Data.Header, messages);
        CheckInvalidChars("Footer", message.Data.Footer, messages);

        // The digital menu is required only when the QR option is on. An id of 0 means no menu is
        // selected.
        if (message.Data.ShowScanAndPayQR && message.Data.ScanAndPayDigitalMenu.Id == 0)
        {
            messages.Add(new NotificationMessageDTO { PropertyName = "DigitalMenu", MessageText = Localize.Text(Msg.MSG_TEMPLATE_DIGITAL_MENU_SHOULD_NOT_BE_EMPTY_IF_SCAN_AND_PAY_QR_IS_CHECKED) });
        }

        var notification = new ValidateEscPosTemplateResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };

        transaction.Commit();
        
        return notification;
    }

    /// <summary>
    /// Only elements of type Text are inspected. If any of them contains '&lt;' or '&gt;', exactly
    /// one message is added for the property, however many elements contain them.
    /// </summary>
    private static void CheckInvalidChars(string propertyName, IEnumerable<TemplateElementDTO> list, ICollection<NotificationMessageDTO> messages)
    {
        if (list.Any(x => x.Type == TemplateElementType.Text && (x.Text.Contains("<") || x.Text.Contains(">"))))
        {
            messages.Add(new NotificationMessageDTO { PropertyName = propertyName, MessageText = Localize.Text(Msg.MSG_TEMPLATE_TEXT_ELEMENT_HAS_INVALID_CHARACTERS) });
        }
    }
}
