/*
 * For each sale center in the request, checks whether dropping one POS group would leave its POS
 * groups outside what its warehouse allows. It returns one localized notification for each sale
 * center that fails. The removal is written into each sale center DTO of the request before its
 * check, so the subset test sees the groups as they would be afterwards. An empty message array in
 * the response means no conflict was found.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class ValidateRemovePosGroupFromMultipleSaleCentersHandler : AutoCommitMessageHandler<ValidateRemovePosGroupFromMultipleSaleCentersRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;

        public ValidateRemovePosGroupFromMultipleSaleCentersHandler(IWarehouseRepository warehouseRepository)
        {
            this.warehouseRepository = warehouseRepository;
        }

        protected override AbstractMessage Process(ValidateRemovePosGroupFromMultipleSaleCentersRequest request)
        {
            var data = request.Data;
            var messages = new List<NotificationMessageDTO>();

            data.SaleCenters.Each(x =>
            {
                // ToList gives a list that Remove can shrink. List.Remove drops only the first
                // element equal to PosGroup under the type's default equality, and does nothing
                // when none matches.
                var validPosGroups = x.ValidPosGroups.ToList();
                validPosGroups.Remove(data.PosGroup);
                var warehouse = warehouseRepository.FindById(x.Warehouse.Id);

                // Assigned before the check because PosGroupsAreASubsetOf reads the sale center's
                // own ValidPosGroups. The request DTO keeps the reduced array afterwards.
                x.ValidPosGroups = validPosGroups.ToArray();
                if (!x.PosGroupsAreASubsetOf(warehouse))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "SelectedGroup",
                        MessageText = Localize.Text(Msg.MSG_CANNOT_REMOVE_POS_GROUP_FROM_SALE_CENTER_WITH_WAREHOUSE_VALID_FOR_ALL,
                            request.Data.PosGroup.Name, x.Name, warehouse.Name)
                    });
                }
            });

            return Response(messages.ToArray());
        }

        private ValidateRemovePosGroupFromMultipleSaleCentersResponse Response(NotificationMessageDTO[] messages)
        {
            return new ValidateRemovePosGroupFromMultipleSaleCentersResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages
                }
            };
        }
    }
}
