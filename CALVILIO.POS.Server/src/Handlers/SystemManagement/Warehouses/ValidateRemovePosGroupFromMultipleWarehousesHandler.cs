/*
 * Checks whether one POS group can be removed from each of several warehouses. For each warehouse
 * in the request, it drops the group from the warehouse DTO's list. It then looks for two kinds of
 * conflict: POS records in that warehouse whose group has the removed group's Id, and sale centers
 * in that warehouse whose POS groups are no longer a subset of the warehouse's. Each conflict adds
 * one localized notification under the SelectedGroup property. The response returns them all, and
 * an empty array means nothing blocked the removal.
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
    public class ValidateRemovePosGroupFromMultipleWarehousesHandler : AutoCommitMessageHandler<ValidateRemovePosGroupFromMultipleWarehousesRequest>
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPosRepository posRepository;

        public ValidateRemovePosGroupFromMultipleWarehousesHandler(ISaleCenterRepository saleCenterRepository, IPosRepository posRepository)
        {
            this.saleCenterRepository = saleCenterRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(ValidateRemovePosGroupFromMultipleWarehousesRequest message)
        {
            var messages = new List<NotificationMessageDTO>();
            // The POS and sale center lists are each fetched once, before the loop, and reused for
            // every warehouse.
            var allsPos = posRepository.FindAll().ToList();
            var allSaleCenters = saleCenterRepository.FindAll().ToList();
            message.Data.Warehouses.Each(warehouse =>
            {
                var groups = new List<PosGroupInListDTO>(warehouse.ValidPosGroups);
                // List.Remove drops only the first element equal to the group and does nothing if
                // there is none; ValidForAllPosGroups is not touched here.
                groups.Remove(message.Data.PosGroup);
                warehouse.ValidPosGroups = groups.ToArray();
                allsPos
                    .Where(x => x.Warehouse.Id == warehouse.Id)
                    .Where(x => !Equals(x.Warehouse, Domain.Warehouse.Warehouse.Null))
                    .Each(pos =>
                              {
                                  // This check compares group Ids, while the removal above relies
                                  // on the DTO's equality.
                                  if (pos.Group.Id == message.Data.PosGroup.Id)
                                  {
                                      messages.Add(new NotificationMessageDTO
                                                       {
                                                           PropertyName = "SelectedGroup",
                                                           MessageText = Localize.Text(Res.Msg.MSG_CANNOT_REMOVE_POS_GROUP_FROM_WAREHOUSE_USED_ON_POS,
                                                                                       pos.Group.Name,
                                                                                       pos.Name,
                                                                                       pos.Warehouse.Name)
                                                       });
                                  }
                              });
                // Sale centers are checked against the warehouse DTO after the removal above, so
                // the subset test sees the reduced group list.
                allSaleCenters
                    .Where(x => x.Warehouse.Id == warehouse.Id)
                    .Each(saleCenter =>
                              {
                                  // One message is added per failing sale center, so two sale
                                  // centers on the same warehouse can give two messages.
                                  if (!saleCenter.PosGroupsAreASubsetOf(warehouse))
                                  {
                                      messages.Add(new NotificationMessageDTO
                                                       {
                                                           PropertyName = "SelectedGroup",
                                                           MessageText = Localize.Text(Res.Msg.MSG_CANNOT_REMOVE_POS_GROUP_FROM_WAREHOUSE_USED_ON_SALE_CENTER,
                                                                                       message.Data.PosGroup.Name,
                                                                                       warehouse.Name,
                                                                                       saleCenter.Name)
                                                       });
                                  }
                              });
            });
            // Messages from all warehouses end up in one array, with POS conflicts and sale center
            // conflicts mixed together.
            return new ValidateRemovePosGroupFromMultipleWarehousesResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
        }
    }
}
