/*
 * Checks a kitchen display DTO and returns every problem found, rather than stopping at the first,
 * as localized messages keyed by property name. The name must be non-blank and unique among stored
 * displays, and a printer is needed unless the type is Restaurant. The preparation type,
 * preparation order, sale center and main status lists must each be non-empty, and all sale
 * centers must share one workplace. An empty message list means the display passed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    public class ValidateKitchenDisplayHandler : AutoCommitMessageHandler<ValidateKitchenDisplayRequest>
    {
        readonly IKitchenDisplayRepository repository;
        public ValidateKitchenDisplayHandler(IKitchenDisplayRepository repository) 
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateKitchenDisplayRequest request)
        {
            var kitchenDisplayDto = request.Data;

            var validations = new List<Bus.SystemManagement.DTOs.NotificationMessageDTO>();
            // Every stored display is loaded so the name can be compared with each one in memory.
            var displays = repository.FindAll();

            // A name of only spaces counts as empty, and so does a null name.
            if (string.IsNullOrWhiteSpace(kitchenDisplayDto.Name))
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_NAME_SHOULD_NOT_BE_EMPTY)
                });
            }
            else if (displays.Any(n => n.Name.ToLower() == kitchenDisplayDto.Name.Trim().ToLower() && n.Id != kitchenDisplayDto.Id))
            {
                // Uniqueness ignores case and the request name's outer spaces, and skips the
                // display with the same Id, so saving an existing display under its own name
                // passes. For example, a stored "Grill" matches a request for " grill ".
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_NAME_SHOULD_BE_UNIQUE)
                });
            }

            // Any type other than Restaurant needs a printer name. Unlike the name check, a
            // printer name of only spaces passes here because IsNullOrEmpty is used.
            if (
                kitchenDisplayDto.Type != POS.Common.Restaurant.KitchenDisplayType.Restaurant &&
                string.IsNullOrEmpty(kitchenDisplayDto.PrinterName)
              )
            {
                // The message is built with the localized fast-food type label inserted into it.
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "PrinterName",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_PRINTER_CANNOT_BE_EMPTY, Localize.Text(Res.Const.ENUM_KITCHEN_DISPLAY_TYPE_FAST_FOOD))
                });
            }
            // These length checks assume the lists are non-null arrays; a null one throws
            // NullReferenceException rather than producing a message.
            if (kitchenDisplayDto.PreparationTypes.Length == 0)
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "PreparationTypes",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_MUST_BE_ASIGNED_WITH_AT_LEAST_ONE_PREPARATION_TYPE)
                });
            }
            if (kitchenDisplayDto.PreparationOrders.Length == 0)
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "PreparationOrders",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_MUST_BE_ASIGNED_WITH_AT_LEAST_ONE_PREPARATION_ORDER)
                });
            }
            if (kitchenDisplayDto.SaleCenters.Length == 0)
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "SaleCenters",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_MUST_BE_ASIGNED_WITH_AT_LEAST_ONE_SALECENTER)
                });
            }

            // Grouping by WorkplaceId counts distinct workplaces. Sale centers in workplaces 1, 1
            // and 2 form two groups and fail. An empty list forms none, so only the earlier sale
            // center message is added.
            if (kitchenDisplayDto.SaleCenters.GroupBy(x => x.WorkplaceId).Count() > 1)
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "SaleCenters",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_MUST_BE_ASIGNED_TO_A_SINGLE_WORKPLACE)
                });
            }

            if (kitchenDisplayDto.MainLineStatuses.Length == 0)
            {
                validations.Add(new Bus.SystemManagement.DTOs.NotificationMessageDTO()
                {
                    PropertyName = "MainLineStatuses",
                    MessageText = Localize.Text(Res.Msg.MSG_KITCHEN_DISPLAY_MUST_BE_ASIGNED_WITH_AT_LEAST_ONE_ORDER_STATUS)
                });
            }

            // The Notification is returned even when no rule failed, with an empty Messages array.
            return new ValidateKitchenDisplayResponse()
            {
                Notification = new Bus.SystemManagement.DTOs.NotificationDTO()
                {
                    Messages = validations.ToArray()
                }
            };
        }
    }
}
