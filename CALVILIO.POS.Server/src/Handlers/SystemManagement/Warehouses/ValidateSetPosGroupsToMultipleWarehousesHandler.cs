/*
 * Checks whether one shared POS group setting can be applied to several warehouses at once. Every
 * warehouse in the request is given the request's ValidForAllPosGroups flag and ValidPosGroups
 * array, overwriting what it carried. Each POS in that warehouse is then tested by its group Id
 * against the new setting. Each sale center in it is tested for whether its POS groups form a
 * subset of the warehouse's. Every failure adds one localized notification under the
 * ValidForAllPosGroups property, and the response returns them all; the array is empty when the
 * setting fits every warehouse.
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
    public class ValidateSetPosGroupsToMultipleWarehousesHandler : AutoCommitMessageHandler<ValidateSetPosGroupsToMultipleWarehousesRequest>
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IPosRepository posRepository;

        public ValidateSetPosGroupsToMultipleWarehousesHandler(ISaleCenterRepository saleCenterRepository, IPosRepository posRepository)
        {
            this.saleCenterRepository = saleCenterRepository;
            this.posRepository = posRepository;
        }

        protected override AbstractMessage Process(ValidateSetPosGroupsToMultipleWarehousesRequest request)
        {
            var messages = new List<NotificationMessageDTO>();
            // Both repositories are read once, up front, and the filtering for each warehouse
            // below works on these in-memory lists.
            var allsPos = posRepository.FindAll().ToList();
            var allSaleCenters = saleCenterRepository.FindAll().ToList();
            request.Data.Warehouses.Each(warehouse =>
                                             {
                                                 // Both values are set before any check, so that
                                                 // IsValidForPosGroup and the subset test below see
                                                 // the new setting rather than the warehouse's old
                                                 // one.
                                                 warehouse.ValidForAllPosGroups = request.Data.ValidForAllPosGroups;
                                                 warehouse.ValidPosGroups = request.Data.ValidPosGroups;
                                                 allsPos
                                                     .Where(x => x.Warehouse.Id == warehouse.Id)
                                                     .Where(x => !Equals(x.Warehouse, Domain.Warehouse.Warehouse.Null))
                                                     .Each(pos =>
                                                               {
                                                                   // One message is added per POS whose group Id the
                                                                   // warehouse DTO does not accept under its new
                                                                   // setting, so two POS records sharing an unaccepted
                                                                   // group give two messages.
                                                                   if (!warehouse.IsValidForPosGroup(pos.Group.Id))
                                                                   {
                                                                       messages.Add(new NotificationMessageDTO
                                                                                        {
                                                                                            PropertyName = "ValidForAllPosGroups",
                                                                                            MessageText = Localize.Text(Res.Msg.MSG_POS_GROUP_MUST_BE_ADDED_TO_WAREHOUSE,
                                                                                                                        pos.Group.Name,
                                                                                                                        pos.Name,
                                                                                                                        pos.Warehouse.Name)
                                                                                        });
                                                                   }
                                                               });
                                                 // Sale centers are filtered by the same warehouse
                                                 // Id, but without the Warehouse.Null check applied
                                                 // to POS records above.
                                                 allSaleCenters
                                                     .Where(x => x.Warehouse.Id == warehouse.Id)
                                                     .Each(saleCenter =>
                                                               {
                                                                   // The sale center message names only the warehouse
                                                                   // and the sale center, not which group is missing.
                                                                   if (!saleCenter.PosGroupsAreASubsetOf(warehouse))
                                                                   {
                                                                       messages.Add(new NotificationMessageDTO
                                                                                        {
                                                                                            PropertyName = "ValidForAllPosGroups",
                                                                                            MessageText = Localize.Text(Res.Msg.MSG_POS_GROUPS_ARE_NOT_VALID_FOR_WAREHOUSE,
                                                                                                                        warehouse.Name,
                                                                                                                        saleCenter.Name)
                                                                                        });
                                                                   }
                                                               });
                                             });
            // Messages from every warehouse are merged into one array, each warehouse contributing
            // its POS messages and then its sale center messages. A warehouse listed twice in the
            // request is checked, and reported, twice.
            return new ValidateSetPosGroupsToMultipleWarehousesResponse { Notification = new NotificationDTO { Messages = messages.ToArray() } };
        }
    }
}
