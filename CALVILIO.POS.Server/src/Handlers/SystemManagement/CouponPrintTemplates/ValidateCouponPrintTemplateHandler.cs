/*
 * Validates a coupon print template before saving and collects every problem as notifications
 * rather than stopping at the first. The name must be non-blank and must not match another stored
 * template's name, compared case-insensitively after trimming. Text elements must not contain
 * angle brackets. The stored templates are read inside a transaction that is committed before the
 * response is returned, and an empty message array means the template passed.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponPrintTemplates;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

public class ValidateCouponPrintTemplateHandler : AbstractMessageHandler<ValidateCouponPrintTemplateRequest>

{
    private readonly ICouponPrintTemplateRepository repository;

    public ValidateCouponPrintTemplateHandler(
        ICouponPrintTemplateRepository repository)
    {
        this.repository = repository;
    }

    public override AbstractMessage Handle(ValidateCouponPrintTemplateRequest message)
    {
        using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
        {
            var dto = message.Data;
            List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

            var currentTemplatesList = this.repository.FindAll();

            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(
                    new NotificationMessageDTO
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(Res.Msg.MSG_TEMPLATE_NAME_SHOULD_BE_NOT_BE_EMPTY)
                    });
            }
            else if (currentTemplatesList.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
            {
                // Reached only for a non-blank name that equals another template's name. Excluding
                // the template's own Id lets an edit keep its name: template 5 stored as "Promo"
                // may resubmit "PROMO " and pass. Template 6 sending "promo" fails. Only the
                // incoming name is trimmed; stored names are lowercased as they are.
                messages.Add(
                    new NotificationMessageDTO
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(Res.Msg.MSG_TEMPLATE_NAME_SHOULD_BE_UNIQUE)
                    });
            }

            // Only Text elements are scanned. Any text containing either angle bracket adds a
            // single Elements notification, however many elements offend.
            if (message.Data.Elements.Any(x => x.Type == TemplateElementType.Text &&
                                               (x.Text.Contains("<") || x.Text.Contains(">"))))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Elements",
                    MessageText = Localize.Text(Res.Msg.MSG_TEMPLATE_TEXT_ELEMENT_HAS_INVALID_CHARACTERS)
                });
            }

            var response = new ValidateCouponPrintTemplateResponse();
            response.Notification = new NotificationDTO
            {
                Messages = messages.ToArray()
            };

            tx.Commit();

            return response;
        }
    }
}
