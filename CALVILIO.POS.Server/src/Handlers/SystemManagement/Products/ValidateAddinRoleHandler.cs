/*
 * Runs the injected add-in role validator on the request's sale format and role index, then copies
 * each returned message's property name and text into a notification DTO sent back in the
 * response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products {
    /// <summary>
    /// Checks an add-in role for a sale format and reports the validation messages without
    /// rejecting the request itself.
    /// </summary>
    public class ValidateAddinRoleHandler : AutoCommitMessageHandler<ValidateAddinRoleRequest> {

        private readonly IAddinRolesValidator validator;

        public ValidateAddinRoleHandler(IAddinRolesValidator validator) {
            this.validator = validator;
        }

        protected override AbstractMessage Process(ValidateAddinRoleRequest request) {

            CALVILIO.Common.Validation.Notification notification = validator. Validate(request.SaleFormat, request.AddinRoleIndex);
            
            // Messages are copied in the order GetAllMessages yields them, and a notification with
            // no messages produces an empty Messages collection.
            return new ValidateAddinRoleResponse {
                Notification = new NotificationDTO { 
                    Messages = [.. notification.GetAllMessages().Select(x => new NotificationMessageDTO() { PropertyName = x.PropertyName, MessageText = x.MessageText })]
                }
            };
        }
    }
}
