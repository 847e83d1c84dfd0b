/*
 * Checks an allergen edition DTO before saving and returns the problems as a notification. Only
 * the name is checked, for being blank after trimming and for matching another stored allergen's
 * name.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;
using System.Linq;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Allergens
{
    public class ValidateAllergenHandler : AutoCommitMessageHandler<ValidateAllergenRequest>
    {
        private readonly IAllergenRepository repository;

        public ValidateAllergenHandler(IAllergenRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateAllergenRequest request)
        {
            var dto = request.Data;
            var errors = new List<NotificationMessageDTO>();
            var allergens = repository.FindAll();

            // Only the default text is checked, so a name made only of spaces counts as empty.
            if (string.IsNullOrEmpty(dto.Name.DefaultValue.Trim()))
            {
                errors.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.Name),
                    MessageText = Localize.Text(Msg.MSG_NAME_CANNOT_BE_EMPTY)
                });
            }
            else if (allergens.Any(n => n.Name.ToLower() == dto.Name.DefaultValue.Trim().ToLower() && n.Id != dto.Id))
            {
                // Reached only for a non-blank name. The match ignores case and the input's
                // surrounding spaces, and skips the record with the same Id: if allergen 3 is
                // "Gluten", saving allergen 3 as "gluten " passes, but a new allergen (Id 0) with
                // that name fails.
                errors.Add(new NotificationMessageDTO
                {
                    PropertyName = nameof(dto.Name),
                    MessageText = Localize.Text(Msg.MSG_NAME_MUST_BE_UNIQUE)
                });
            }

            var response = new ValidateAllergenResponse();
            // An empty message array means the DTO passed.
            response.Notification = new NotificationDTO { Messages = errors.ToArray() };

            return response;
        }
    }
}
