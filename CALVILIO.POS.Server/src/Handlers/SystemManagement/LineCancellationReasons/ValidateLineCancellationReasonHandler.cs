/*
 * Validates a line cancellation reason's edition DTO before saving and returns any problems as a
 * notification keyed by property name. Priority may not be negative. The text's default value must
 * not be blank, and must not match any other stored reason's text, ignoring case. The priority and
 * text checks are independent, so the response can carry up to two messages, one for Priority and
 * one for Text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;

using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class ValidateLineCancellationReasonHandler : AbstractMessageHandler<ValidateLineCancellationReasonRequest>
    {
        private readonly ILineCancellationReasonRepository repository;

        public ValidateLineCancellationReasonHandler(ILineCancellationReasonRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(ValidateLineCancellationReasonRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                LineCancellationReasonForEditionDTO dto = message.Data;

                List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

                var allreasons = repository.FindAll();

                // Zero is accepted; only values below zero, such as -1, produce the Priority
                // message.
                if (dto.Priority < 0)
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Priority",
                        MessageText = Localize.Text(Res.Msg.MSG_LINE_CANCELLATION_REASON_PRIORITY_SHOULD_BE_POSITIVE)
                    });
                }

                // Only Text.DefaultValue is checked, after trimming. A value of "   " is reported
                // as empty, and the uniqueness test is then skipped.
                if (string.IsNullOrEmpty(dto.Text.DefaultValue.Trim()))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Text",
                        MessageText = Localize.Text(Res.Msg.MSG_LINE_CANCELLATION_REASON_NAME_SHOULD_NOT_BE_EMPTY)
                    });
                }
                else
                {
                    // Stored reasons are compared by their Text lower-cased, against the DTO's
                    // default value trimmed and lower-cased. A reason with the same id is
                    // excluded, so editing a reason keeps its text. Example: Priority -1 with
                    // DefaultValue "Broken", while reason 3 is "broken" and the DTO's Id is 4,
                    // yields both messages.
                    if (allreasons.Any(n => n.Text.ToLower() == dto.Text.DefaultValue.Trim().ToLower() && !(n.Id == dto.Id)))
                        messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "Text",
                            MessageText = Localize.Text(Res.Msg.MSG_LINE_CANCELLATION_REASON_NAME_SHOULD_BE_UNIQUE)
                        });
                }

                ValidateLineCancellationReasonResponse response = new ValidateLineCancellationReasonResponse();
                response.Notification = new NotificationDTO { Messages = messages.ToArray() };

                // Nothing is written; the commit only ends the read transaction.
                transaction.Commit();

                return response;
            }
        }
    }
}
