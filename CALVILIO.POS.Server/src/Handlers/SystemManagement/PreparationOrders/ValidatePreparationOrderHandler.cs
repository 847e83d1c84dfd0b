/*
 * Checks a preparation order edit DTO without saving it. Each rule appends a
 * NotificationMessageDTO naming the property, and all collected messages come back in one
 * notification. The name must be non-blank and unique among stored orders ignoring case, and the
 * priority must not be negative.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class ValidatePreparationOrderHandler(IPreparationOrderRepository repository)
    : AutoCommitMessageHandler<ValidatePreparationOrderRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;


        protected override AbstractMessage Process(ValidatePreparationOrderRequest request)
        {
            var messages = new List<NotificationMessageDTO>();
            ValidateName(request.Data, messages);
            ValidatePriority(request.Data, messages);

            // When every rule passes, Messages is an empty array rather than null.
            return new ValidatePreparationOrderResponse { Notification = new NotificationDTO { Messages = [.. messages] } };
        }

        private void ValidateName(PreparationOrderForEditionDTO data, ICollection<NotificationMessageDTO> messages)
        {
            // Whitespace-only names trim to empty and are rejected. The uniqueness check below
            // still runs, so one name can receive two messages.
            if (string.IsNullOrEmpty(data.Name.DefaultValue.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_NAME_MUST_NOT_BE_EMPTY)
                });
            }

            // Excluding the DTO's own Id lets an order keep its name when edited. With a stored
            // order "Soup" of Id 5, a DTO named " SOUP " passes with Id 5 and fails with Id 0.
            if (repository.FindAll().Any(s => s.Name.ToLower() == data.Name.DefaultValue.Trim().ToLower() && s.Id != data.Id))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_PREPARATION_ORDER_NAME_MUST_BE_UNIQUE)
                });
            }
        }

        private void ValidatePriority(PreparationOrderForEditionDTO data, ICollection<NotificationMessageDTO> messages)
        {
            // Zero passes and -1 is flagged.
            if (data.Priority < 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Priority",
                    MessageText = Localize.Text(POS.Common.Localization.Res.Msg.MSG_PREPARATION_PRIORITY_MUST_BE_GREATER_THAN_ZERO)
                });
            }
        }
    }
}
