/*
 * Checks a named discount sent from the editor against value ranges, required text fields and name
 * uniqueness among all stored discounts. Each failure becomes a notification keyed by property
 * name, and nothing is saved. An empty message list means the data passed. The checks match what
 * the save handler relies on: a trimmed name, and a rate-mode value that it later divides by 100.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.NamedDiscounts
{
    using System.Collections.Generic;
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Common.Restaurant;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    /// <summary>
    /// Collects every validation problem of a named discount as notifications instead of stopping
    /// at the first one.
    /// </summary>
    public class ValidateNamedDiscountHandler : AutoCommitMessageHandler<ValidateNamedDiscountRequest>
    {
        private readonly INamedDiscountRepository repository;

        public ValidateNamedDiscountHandler(INamedDiscountRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateNamedDiscountRequest request)
        {
            var dto = request.Data;
            var notifications = new List<NotificationMessageDTO>();
            // All discounts are loaded on every call, and they are used only for the uniqueness
            // check below.
            var discounts = this.repository.FindAll();

            // Rate mode gets a percentage range check, so a value such as 150 is rejected here
            // before the save handler turns it into a fraction.
            if (dto.Mode == DiscountMode.Rate)
            {
                // Both ends are inclusive, so 0 and 100 are accepted.
                if (dto.PercentageOrCash < 0 || dto.PercentageOrCash > 100)
                {
                    notifications.Add(
                        new NotificationMessageDTO { PropertyName = "PercentageOrCash", MessageText = Localize.Text(Msg.MSG_NAMED_DISCOUNT_PERCENTAGE_SHOULD_BE_BETWEEN_0_AND_100) });
                }
            }

            // Cash amounts only have a lower bound; there is no upper limit.
            if (dto.Mode == DiscountMode.Cash && dto.PercentageOrCash < 0)
            {
                notifications.Add(new NotificationMessageDTO { PropertyName = "PercentageOrCash", MessageText = Localize.Text(Msg.MSG_DISCOUNT_CANNOT_BE_NEGATIVE) });
            }

            // Trimming first makes a name made only of spaces count as empty.
            if (string.IsNullOrEmpty(dto.Name.DefaultValue.Trim()))
            {
                notifications.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAMED_DISCOUNT_NAME_SHOULD_NOT_BE_EMPTY) });
            }

            // Only the code's presence is checked here; unlike the name, it is not compared with
            // other discounts.
            if (string.IsNullOrEmpty(dto.Code.Trim()))
            {
                notifications.Add(new NotificationMessageDTO { PropertyName = "Code", MessageText = Localize.Text(Msg.MSG_NAMED_DISCOUNT_CODE_SHOULD_NOT_BE_EMPTY) });
            }

            // Names are compared trimmed and case-insensitively, and the discount being edited is
            // excluded so it does not clash with itself.
            if (discounts.Any(n => n.Name.ToLower() == dto.Name.DefaultValue.Trim().ToLower() && n.Id != dto.Id))
            {
                // For example, a discount named "Staff " fails when "STAFF" is stored under a
                // different Id, but re-saving "STAFF" under its own Id passes.
                notifications.Add(new NotificationMessageDTO { PropertyName = "Name", MessageText = Localize.Text(Msg.MSG_NAMED_DISCOUNT_NAME_SHOULD_BE_UNIQUE, dto.Name.DefaultValue.Trim()) });
            }

            if (string.IsNullOrEmpty(dto.Style.Text.DefaultValue.Trim()))
            {
                notifications.Add(new NotificationMessageDTO { PropertyName = "Style.Text", MessageText = Localize.Text(Msg.MSG_DISCOUNT_STYLE_TEXT_SHOULD_NOT_BE_EMPTY) });
            }

            // Messages appear in the order of the checks above, and PercentageOrCash gets at most
            // one entry because the two mode checks exclude each other.
            return new ValidateNamedDiscountResponse { Notification = new NotificationDTO() { Messages = notifications.ToArray() } };
        }
    }
}
