/*
 * Deletes a warehouse by id inside an auto-committing handler. The product repository first
 * adjusts products tied to that warehouse, then the warehouse is removed, and then an audit event
 * is recorded whose text names the deleted warehouse. The response carries no data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class DeleteWarehouseHandler : AutoCommitMessageHandler<DeleteWarehouseRequest>
    {
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IProductRepository productRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteWarehouseHandler(
            IWarehouseRepository warehouseRepository, 
            IAuditEventDAO auditory,
            IProductRepository productRepository)
        {
            this.warehouseRepository = warehouseRepository;
            this.auditory = auditory;
            this.productRepository = productRepository;
        }

        protected override AbstractMessage Process(DeleteWarehouseRequest message)
        {
            var warehouse = warehouseRepository.FindById(message.Id);
            // Runs before Delete, so the product repository still gets the loaded warehouse while
            // it is present in the repository.
            productRepository.UpdateProductsFromDeletedWarehouse(warehouse);
            warehouseRepository.Delete(warehouse);

            // Audit.String reads the warehouse object still held in memory after Delete, so the
            // message can name what was removed.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Warehouse_Delete, message)
                                   .Text(Msg.MSG_WAREHOUSE_DELETED, Audit.String(warehouse)));

            return new DeleteWarehouseResponse();
        }
    }
}
