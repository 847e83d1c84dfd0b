/*
 * Checks, without saving anything, whether one pos group can be added to each of several sale
 * centers sent in the request, and returns the problems as notification messages. For each sale
 * center DTO it first flags existing groups from another workplace. It then adds the group to the
 * DTO's list and checks the resulting groups with PosGroupsAreASubsetOf against that sale center's
 * warehouse.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class ValidateAddPosGroupToMultipleSaleCentersHandler : AutoCommitMessageHandler<ValidateAddPosGroupToMultipleSaleCentersRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;

        public ValidateAddPosGroupToMultipleSaleCentersHandler(IWarehouseRepository warehouseRepository)
        {
            this.warehouseRepository = warehouseRepository;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(ValidateAddPosGroupToMultipleSaleCentersRequest request)
        {
            var data = request.Data;
            var messages = new List<NotificationMessageDTO>();

            data.SaleCenters.Each(x =>
            {
                // Compares each group already on the sale center with the new group's WorkplaceId;
                // a single mismatch adds one message for this center.
                if (x.ValidPosGroups.Any(group => group.WorkplaceId != request.Data.PosGroup.WorkplaceId))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "SelectedGroup",
                        MessageText = Localize.Text(Res.Msg.MSG_CANNOT_ADD_POS_GROUP_TO_SALE_CENTER_POS_GROUPS, request.Data.PosGroup.Name, x.Name),
                    });
                }

                // The list is copied, so the added group goes into a new array, and
                // ValidForAllPosGroups is turned off whenever the group is added. This modifies
                // the request's own DTOs, so the subset check below sees the added group.
                var changedPosGroups = x.ValidPosGroups.ToList();

                if (!changedPosGroups.Contains(data.PosGroup))
                {
                    changedPosGroups.Add(data.PosGroup);

                    x.ValidForAllPosGroups = false;
                    x.ValidPosGroups = changedPosGroups.ToArray();
                }

                var warehouse = warehouseRepository.FindById(x.Warehouse.Id);

                // A center can produce up to two messages, both on the SelectedGroup property.
                // When there are no problems, the notification holds an empty array.
                if (!x.PosGroupsAreASubsetOf(warehouse))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "SelectedGroup",
                        MessageText = Localize.Text(Res.Msg.MSG_CANNOT_ADD_POS_GROUP_TO_SALE_CENTER, request.Data.PosGroup.Name, x.Name, warehouse.Name),
                    });
                }
            });

            return Response(messages.ToArray());
        }

        ValidateAddPosGroupToMultipleSaleCentersResponse Response(NotificationMessageDTO[] messages)
        {
            return new ValidateAddPosGroupToMultipleSaleCentersResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages
                }
            };
        }
    }
}
