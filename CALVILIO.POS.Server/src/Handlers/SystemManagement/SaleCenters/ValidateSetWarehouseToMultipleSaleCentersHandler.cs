/*
 * Validates assigning one warehouse to several sale centers. It requires a warehouse to be chosen,
 * then checks that each center's existing POS groups fit that warehouse. All messages target the
 * "Warehouse" property, and an empty array means the change is valid.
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
    public class ValidateSetWarehouseToMultipleSaleCentersHandler : AutoCommitMessageHandler<ValidateSetWarehouseToMultipleSaleCentersRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;

        public ValidateSetWarehouseToMultipleSaleCentersHandler(IWarehouseRepository warehouseRepository)
        {
            this.warehouseRepository = warehouseRepository;
        }

        protected override AbstractMessage Process(ValidateSetWarehouseToMultipleSaleCentersRequest request)
        {
            var data = request.Data;

            var messages = new List<NotificationMessageDTO>();

            // A null warehouse or Id 0 means none was chosen. The method returns at once with that
            // single message, because there is nothing to look up or compare.
            if (data.Warehouse == null || data.Warehouse.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Warehouse",
                    MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg.MSG_SALE_CENTER_MUST_HAVE_A_WAREHOUSE)
                });

                return Response(messages.ToArray());
            }

            // A single lookup serves every center, since all of them receive the same warehouse.
            var warehouse = warehouseRepository.FindById(data.Warehouse.Id);

            // Each center's current POS group settings are tested against the chosen warehouse,
            // and every center that fails adds one message with its name. The center DTOs are not
            // changed here.
            data.SaleCenters.Where(x => !x.PosGroupsAreASubsetOf(warehouse))
                            .Each(x => messages.Add(new NotificationMessageDTO
                                                    {
                                                        PropertyName = "Warehouse",
                                                        MessageText = Localize.Text(global::CALVILIO.POS.Common.Localization.Res.Msg
                                                                                                    .MSG_SELECTED_WAREHOUSE_HAVE_INVALID_POS_GROUPS_VALID,
                                                                                    x.Name)
                                                    }));

            return Response(messages.ToArray());
        }

        /// <summary>
        /// Builds the response notification from the collected messages, for both the early return
        /// and the normal end.
        /// </summary>
        private ValidateSetWarehouseToMultipleSaleCentersResponse Response(NotificationMessageDTO[] messages)
        {
            return new ValidateSetWarehouseToMultipleSaleCentersResponse
                   {
                Notification = new NotificationDTO
                {
                    Messages = messages
                }
            };
        }
    }
}
