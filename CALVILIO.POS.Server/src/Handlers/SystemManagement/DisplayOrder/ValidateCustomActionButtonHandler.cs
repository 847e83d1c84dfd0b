/*
 * Validates a custom action button and returns all problems found as notification messages. The
 * trimmed default text must be non-empty and must not match another stored button's text, ignoring
 * case. External actions need a command, and direct-payment, offer, price-list and named-discount
 * actions each need a selected item with a non-zero id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class ValidateCustomActionButtonHandler : AutoCommitMessageHandler<ValidateCustomActionButtonRequest>
{
    private readonly ICustomActionButtonRepository repository;
    public ValidateCustomActionButtonHandler(ICustomActionButtonRepository repository)
    {
        this.repository = repository;
    }

    protected override AbstractMessage Process(ValidateCustomActionButtonRequest request)
    {
        var dto = request.Data;
        var messages = new List<NotificationMessageDTO>();
        var customActionButtons = repository.FindAll();

        if (string.IsNullOrEmpty(dto.Text.DefaultValue.Trim()))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Text",
                MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
            });
        }

        // Both sides are lowercased, but only the incoming text is trimmed, and the button with
        // the same id is skipped. For example, stored "Tip" conflicts with a new " tip ", and the
        // message quotes the trimmed "tip". Empty text can also raise this if a stored button has
        // empty text.
        if (customActionButtons.Any(n => n.Text.ToLower() == dto.Text.DefaultValue.Trim().ToLower() && n.Id != dto.Id))
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Text",
                MessageText = Localize.Text(Res.Msg.MSG_BUTTON_TEXT_MUST_BE_UNIQUE, dto.Text.DefaultValue.Trim())
            });
        }

        // The command is trimmed before the check, so whitespace-only counts as missing; the check
        // applies only to external actions.
        if (string.IsNullOrEmpty(dto.Command.Trim()) && dto.ActionType == CustomActionType.External)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Command",
                MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
            });
        }

        // An id of 0 is treated as no selection. Each of these checks applies only to its own
        // action type, so at most one of them can fire per request.
        if (dto.ActionType == CustomActionType.DirectPayment && dto.DirectPayment.Id == 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "DirectPayment",
                MessageText = Localize.Text(Res.Msg.MSG_PAYMENT_METHOD_REQUIRED)
            });
        }

        if (dto.ActionType == CustomActionType.Offer && dto.Offer.Id == 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "Offer",
                MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
            });
        }
        if (dto.ActionType == CustomActionType.PriceList && dto.PriceList.Id == 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "PriceList",
                MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
            });
        }
        if (dto.ActionType == CustomActionType.NamedDiscount && dto.NamedDiscount.Id == 0)
        {
            messages.Add(new NotificationMessageDTO
            {
                PropertyName = "NamedDiscount",
                MessageText = Localize.Text(Res.Msg.MSG_VALUE_REQUIRED)
            });
        }

        return new ValidateCustomActionButtonResponse
        {
            Notification = new NotificationDTO
            {
                Messages = messages.ToArray()
            }
        };
    }
}
