/*
 * Checks a print template edit DTO and returns each problem found as a notification message,
 * without saving anything. The name must be non-blank and, compared case-insensitively, not used
 * by any other template; each margin must lie between 0 and 25 inclusive. Every check runs, so one
 * response can carry several messages, and an empty message array means the DTO passed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenPrintTemplates
{
    public class ValidateKitchenPrintTemplateHandler : AutoCommitMessageHandler<ValidateKitchenPrintTemplateRequest>
    {
        #region Private Fields

        private readonly IKitchenPrintTemplateRepository repository;

        #endregion

        #region Public Methods & Operators

        public ValidateKitchenPrintTemplateHandler(IKitchenPrintTemplateRepository repository)
        {
            this.repository = repository;
        }

        #endregion

        #region Protected Methods

        protected override AbstractMessage Process(ValidateKitchenPrintTemplateRequest request)
        {
            var dto = request.Data;

            // All templates are loaded up front for the uniqueness check, even when the name turns
            // out to be blank.
            var kitchenPrintTemplates = repository.FindAll();
            var messages = new List<NotificationMessageDTO>();

            // The uniqueness check runs only for a non-blank name, so a blank name yields just the
            // empty-name message.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.Name),
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_PRINT_TEMPLATE_NAME_SHOULD_NOT_BE_EMPTY)
                });
            }
            else
            {
                // Lowercasing both sides makes "Bar" and "bar" clash. The Id comparison skips the
                // template being edited, so re-saving template 3 as "BAR" passes, while a new
                // template with Id 0 named "bar" fails.
                if (kitchenPrintTemplates.Any(t =>
                    t.Name.ToLower() == dto.Name.ToLower() && !(t.Id == dto.Id)))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = nameof(dto.Name),
                        MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_PRINT_TEMPLATE_NAME_SHOULD_BE_UNIQUE)
                    });
                }
            }

            if (dto.TopMargin < 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.TopMargin),
                    MessageText = Localize.Text(Res.Msg.MSG_VALUE_MUST_BE_GREATER_OR_EQUALS_THAN_ZERO)
                });
            }

            // Limits are inclusive: 0 and 25 pass, while -1 and 26 fail. The low and high checks
            // exclude each other, so each margin gets at most one message.
            if (dto.TopMargin > 25)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.TopMargin),
                    MessageText = Localize.Text(Res.Msg.MSG_MARGIN_IS_TOO_LARGE)
                });
            }

            if (dto.BottomMargin < 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.BottomMargin),
                    MessageText = Localize.Text(Res.Msg.MSG_VALUE_MUST_BE_GREATER_OR_EQUALS_THAN_ZERO)
                });
            }

            if (dto.BottomMargin > 25)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.BottomMargin),
                    MessageText = Localize.Text(Res.Msg.MSG_MARGIN_IS_TOO_LARGE)
                });
            }

            return new ValidateKitchenPrintTemplateResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }

        #endregion
    }
}
