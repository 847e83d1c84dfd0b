/*
 * Checks a product tag's name before saving and returns notification messages tied to the "Name"
 * property. An empty message array means the name passed. At most one message is produced:
 * emptiness is checked first, and uniqueness only when the name is not empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    public class ValidateProductTagHandler : AutoCommitMessageHandler<ValidateProductTagRequest>
    {
        private readonly IProductTagRepository repository;

        public ValidateProductTagHandler(IProductTagRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateProductTagRequest request)
        {
            var dto = request.Data;

            var messages = new List<NotificationMessageDTO>();

            // All tags are loaded so that uniqueness can be tested in memory.
            var existingProductTags = repository.FindAll();

            // Trimming first makes a name of only spaces count as empty.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_NAME_CANNOT_BE_EMPTY)
                });
            }
            else if (existingProductTags.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
            {
                // Names match case-insensitively; the tag with the same Id is skipped so an edited
                // tag may keep its name. Example: stored "Summer" with Id 5 and a DTO name "
                // summer " give no message for Id 5 but do give one for Id 0.
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_NAME_MUST_BE_UNIQUE)
                });
            }

            return new ValidateProductTagResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }
    }
}
