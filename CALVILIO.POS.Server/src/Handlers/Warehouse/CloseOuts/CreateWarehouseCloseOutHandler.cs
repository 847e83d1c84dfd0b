/*
 * Prepares a blank warehouse close-out for editing: it has id 0, today's date and no warehouse
 * selected, and it offers the warehouses available to the sending user, each mapped to a list DTO.
 * This handler stores nothing.
 */
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.CloseOuts
{
    public class CreateWarehouseCloseOutHandler : AutoCommitMessageHandler<CreateWarehouseCloseOutRequest>
    {
        readonly IDataByUserService dataByUser;
        readonly IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper;

        public CreateWarehouseCloseOutHandler(IMapper<Domain.Warehouse.Warehouse, WarehouseInListDTO> warehouseMapper, IDataByUserService dataByUser)
        {
            this.warehouseMapper = warehouseMapper;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(CreateWarehouseCloseOutRequest request)
        {
            // Id 0 marks a record that has not been saved yet, and the date comes from
            // SystemTime.Today. The warehouse list is looked up by the sender's UserId, and
            // reading Value throws InvalidOperationException when the sender has no user id.
            return new CreateWarehouseCloseOutResponse
                       {
                           Data = new WarehouseCloseOutForEditionDTO
                                      {
                                          Id = 0,
                                          Date = SystemTime.Today(),
                                          Warehouse = null,
                                          ExistingWarehouses = dataByUser.GetWarehousesBy(request.Sender.UserId.Value).Select(warehouseMapper.Map).ToArray()
                                      }
                       };
        }
    }
}
