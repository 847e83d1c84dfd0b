/*
 * Returns every warehouse from the repository, each mapped to a list-row DTO, in the order FindAll
 * yields them.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    public class GetAllWarehousesHandler : AutoCommitMessageHandler<GetAllWarehousesRequest>
    {
        private readonly IWarehouseRepository repository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> mapper;

        public GetAllWarehousesHandler(IWarehouseRepository repository, IMapper<Warehouse, WarehouseInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllWarehousesRequest request)
        {
            // The lambda parameter is named supplier but receives warehouses. Select is lazy; the
            // mapping runs only when ToArray below materializes it, which is still within Process
            // and its auto-committed scope.
            var warehouses = repository.FindAll()
                                .Select(supplier => mapper.Map(supplier));

            return new GetAllWarehousesResponse
                   {
                       All = warehouses.ToArray()
                   };
        }
    }
}
