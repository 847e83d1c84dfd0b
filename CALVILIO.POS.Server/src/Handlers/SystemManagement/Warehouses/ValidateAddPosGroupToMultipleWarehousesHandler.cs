/*
 * Checks whether one POS group can be added to each of several warehouses. For every warehouse in
 * the request, it puts the group into that warehouse's DTO. It then asks each sale center tied to
 * that warehouse whether its POS groups are still a subset of the warehouse's. Each failing sale
 * center adds one localized notification under the SelectedGroup property. The response carries
 * all of these notifications, so an empty message array means the addition raised no conflict.
 */
using System.Collections.Generic;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class ValidateAddPosGroupToMultipleWarehousesHandler : AutoCommitMessageHandler<ValidateAddPosGroupToMultipleWarehousesRequest>
    {
        private readonly ISaleCenterRepository saleCenterRepository;

        public ValidateAddPosGroupToMultipleWarehousesHandler(ISaleCenterRepository saleCenterRepository)
        {
            this.saleCenterRepository = saleCenterRepository;
        }

        protected override AbstractMessage Process(ValidateAddPosGroupToMultipleWarehousesRequest message)
        {
            var messages = new List<NotificationMessageDTO>();
            // All sale centers are fetched once, before the loop, and filtered in memory for each
            // warehouse.
            var allSaleCenters = saleCenterRepository.FindAll().ToList();
            message.Data.Warehouses.Each(warehouse =>
            {
                var groups = new List<PosGroupInListDTO>(warehouse.ValidPosGroups);
                // If the group is already listed, going by the DTO's own equality, the warehouse
                // DTO is left as sent, including its ValidForAllPosGroups flag.
                if (!groups.Contains(message.Data.PosGroup))
                {
                    groups.Add(message.Data.PosGroup);
                    warehouse.ValidPosGroups = groups.ToArray();
                    // An explicit group list replaces the valid-for-all setting on this DTO before
                    // the subset check below runs.
                    warehouse.ValidForAllPosGroups = false;
                }

                // The sale center check runs for every warehouse, including ones that already held
                // the group.
                allSaleCenters
                    .Where(x => x.Warehouse.Id == warehouse.Id)
                    .Each(saleCenter =>
                    {
                        if (!saleCenter.PosGroupsAreASubsetOf(warehouse))
                        {
                            messages.Add(new NotificationMessageDTO
                            {
                                PropertyName = "SelectedGroup",
                                MessageText = Localize.Text(Res.Msg.MSG_CANNOT_ADD_POS_GROUP_TO_WAREHOUSE_ON_SALE_CENTER_VALID_FOR_ALL,
                                    message.Data.PosGroup.Name,
                                    warehouse.Name,
                                    saleCenter.Name)
                            });
                        }
                    });
            });
            return new ValidateAddPosGroupToMultipleWarehousesResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
        }
    }
}
