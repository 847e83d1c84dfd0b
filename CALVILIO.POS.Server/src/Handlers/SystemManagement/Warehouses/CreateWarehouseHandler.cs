/*
 * Answers a create-warehouse request by mapping a brand-new domain warehouse into an edition DTO
 * and returning it as the response data, so editing starts from the domain defaults. The warehouse
 * is never passed to a repository, and the transaction only wraps the mapping.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Mappers;
using DomainWarehouse = CALVILIO.POS.Domain.Warehouse;
 
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class CreateWarehouseHandler : Handlers.Common.AbstractMessageHandler<CreateWarehouseRequest>
    {
        private readonly IMapper<DomainWarehouse.Warehouse, WarehouseForEditionDTO> mapper;

        public CreateWarehouseHandler(IMapper<DomainWarehouse.Warehouse, WarehouseForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(CreateWarehouseRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                // The request's contents are not read, so every call returns the same blank
                // template.
                var data = mapper.Map(new DomainWarehouse.Warehouse());
 
                tx.Commit();
                return new CreateWarehouseResponse {Data = data};
            }
        }
    }
}
