/*
 * Validates applying one set of POS group settings to several sale centers at once and returns
 * notification messages for "ValidForAllPosGroups". It first checks that the chosen groups all
 * come from a single workplace. Then, for each sale center, it copies the proposed settings onto
 * that center's DTO and checks them against the center's own warehouse. An empty message array
 * means the change is valid.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;
using System.Collections.Generic;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class ValidateSetPosGroupsToMultipleSaleCentersHandler : AutoCommitMessageHandler<ValidateSetPosGroupsToMultipleSaleCentersRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;

        public ValidateSetPosGroupsToMultipleSaleCentersHandler(IWarehouseRepository warehouseRepository)
        {
            this.warehouseRepository = warehouseRepository;
        }

        protected override AbstractMessage Process(ValidateSetPosGroupsToMultipleSaleCentersRequest request)
        {
            var data = request.Data;

            var messages = new List<NotificationMessageDTO>();

            // Grouping by WorkplaceId counts distinct workplaces. For example, groups in
            // workplaces 1, 1 and 2 give two keys and one message, while an empty selection gives
            // zero keys.
            if (data.ValidPosGroups.GroupBy(x => x.WorkplaceId).Count() > 1)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "ValidForAllPosGroups",
                    MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVALID_MULTIPLE_POS_GROUPS_EDITION_FROM_DIFERENT_WORKPLACES)
                });
            }

            data.SaleCenters.Each(x =>
                                    {
                                        // The warehouse is looked up again for each center, using
                                        // that center's own warehouse Id, because centers in the
                                        // batch may have different warehouses.
                                        var warehouse = warehouseRepository.FindById(x.Warehouse.Id);
                                        // The proposed values overwrite the center DTOs in the
                                        // request before the check, so PosGroupsAreASubsetOf tests
                                        // the settings being applied rather than the center's
                                        // current ones.
                                        x.ValidForAllPosGroups = data.ValidForAllPosGroups;
                                        x.ValidPosGroups = data.ValidPosGroups;

                                        // Each failing center adds its own message with the center
                                        // and warehouse names, so several centers can produce
                                        // several messages next to the workplace message.
                                        if (!x.PosGroupsAreASubsetOf(warehouse))
                                        {
                                            messages.Add(new NotificationMessageDTO
                                            {
                                                PropertyName = "ValidForAllPosGroups",
                                                MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg
                                                                                                .MSG_SALE_CENTER_MUST_HAVE_POS_GROUPS_VALID_FOR_SELECTED_WAREHOUSE,
                                                                            x.Name,
                                                                            warehouse.Name)
                                            });
                                        }
                                    });

            return Response(messages.ToArray());
        }

        /// <summary>
        /// Wraps the collected messages in the response notification; both return paths of the
        /// validator share this shape.
        /// </summary>
        private ValidateSetPosGroupsToMultipleSaleCentersResponse Response(NotificationMessageDTO[] messages)
        {
            return new ValidateSetPosGroupsToMultipleSaleCentersResponse
                    {
                Notification = new NotificationDTO
                {
                    Messages = messages
                }
            };
        }
    }
}
