/*
 * Returns the warehouses that the data-by-user service links to the sending user, each mapped to
 * the list DTO. All filtering happens in that service. This handler only maps and materializes the
 * result.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    /// <summary>
    /// Lists the warehouses the sending user can see.
    /// </summary>
    public class GetWarehousesByUserHandler : AutoCommitMessageHandler<GetWarehousesByUserRequest>
    {
        private readonly IDataByUserService dataByUser;
        private readonly IMapper<Warehouse, WarehouseInListDTO> mapper;

        public GetWarehousesByUserHandler(IMapper<Warehouse, WarehouseInListDTO> mapper, IDataByUserService dataByUser)
        {
            this.mapper = mapper;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWarehousesByUserRequest request)
        {
            // UserId.Value throws if the sender has no user id, unlike the terminal handler, which
            // returns null. ToArray runs the mapping before the response leaves the unit of work.
            return new GetWarehousesByUserResponse
                   {
                       All = dataByUser.GetWarehousesBy(request.Sender.UserId.Value)
                              .Select(mapper.Map)
                              .ToArray()
                   };
        }
    }
}
