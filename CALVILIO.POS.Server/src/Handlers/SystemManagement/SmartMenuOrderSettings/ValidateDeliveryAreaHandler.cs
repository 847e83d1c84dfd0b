/*
 * Checks one delivery area DTO against the other areas sent with it, without reading storage.
 * Every rule is checked independently, so one call can return several messages. Each message is
 * keyed by the offending property name, and an empty message array means the area passed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class ValidateDeliveryAreaHandler : AbstractMessageHandler<ValidateDeliveryAreaRequest>
    {
        public override AbstractMessage Handle(ValidateDeliveryAreaRequest message)
        {
            return new ValidateDeliveryAreaResponse
            {
                Notification = ValidateDeliveryArea(message.Area, message.OtherAreas)
            };
        }

        /// <summary>
        /// Messages are collected in rule order: name, uniqueness, shipping cost, sale format,
        /// coordinates, delivery time. A name that breaks both name rules gets two "Name" entries.
        /// </summary>
        private static NotificationDTO ValidateDeliveryArea(DeliveryAreaDTO area, DeliveryAreaDTO[] otherAreas)
        {
            var messages = new List<NotificationMessageDTO>();

            if (string.IsNullOrEmpty(area.Name))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Res.Msg.MSG_NAME_CANNOT_BE_EMPTY.Text()
                });
            }

            // Other areas' names are trimmed and compared with invariant culture, ignoring case,
            // against this area's name as given. For example, " North " among the others clashes
            // with "north".
            if (otherAreas.Any(x => x.Name.Trim().Equals(area.Name, StringComparison.InvariantCultureIgnoreCase)))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Res.Msg.MSG_NAME_MUST_BE_UNIQUE.Text()
                });
            }

            if (area.ShippingCost < 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "ShippingCost",
                    MessageText = Res.Msg.MSG_QUANTITY_MUST_BE_GREATER_OR_EQUAL_TO_ZERO.Text()
                });
            }

            // A sale format is required only when shipping cost is positive, and an Id of 0 counts
            // as not chosen. A free area (cost 0) passes without one.
            if (area.ShippingCost > 0 && area.ShippingSaleFormat.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "ShippingSaleFormat",
                    MessageText = Res.Msg.MSG_SHIPPING_SALE_FORMAT_IS_REQUIRED.Text()
                });
            }

            // Fewer than three coordinates are rejected. Two points, for instance, fail with the
            // empty-area message.
            if (area.Coordinates.Length <= 2)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Coordinates",
                    MessageText = Res.Msg.MSG_AREA_CANNOT_BE_EMPTY.Text()
                });
            }

            // Zero and negative delivery times are both rejected.
            if (area.DeliveryTimeInMinutes <= 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "DeliveryTimeInMinutes",
                    MessageText = Res.Msg.MSG_TIME_MUST_BE_GREATER_THAN_ZERO.Text()
                });
            }

            return new NotificationDTO
            {
                Messages = messages.ToArray()
            };
        }
    }
}
