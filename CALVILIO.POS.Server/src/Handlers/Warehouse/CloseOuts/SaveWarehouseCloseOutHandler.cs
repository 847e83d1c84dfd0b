/*
 * Handles a save close-out request by loading the warehouse named by the request's warehouse id
 * and having the factory build a close-out for the request date. The new close-out is then stored
 * and an audit event is registered. From the request's warehouse data only the Id is read. The
 * response carries no data.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.CloseOuts
{
    /// <summary>
    /// Creates a new close-out for the chosen warehouse and date, then audits it.
    /// </summary>
    public class SaveWarehouseCloseOutHandler : AutoCommitMessageHandler<SaveWarehouseCloseOutRequest>
    {
        readonly IWarehouseCloseOutRepository repository;
        readonly IWarehouseRepository warehouseRepository;
        readonly IWarehouseCloseOutFactory factory;
        readonly IAuditEventDAO auditory;

        public SaveWarehouseCloseOutHandler(IWarehouseCloseOutRepository repository, IWarehouseRepository warehouseRepository,
                                            IWarehouseCloseOutFactory factory, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.warehouseRepository = warehouseRepository;
            this.factory = factory;
            this.auditory = auditory;
        }

        /// <summary>
        /// There is no Id check, so every call builds and saves a fresh close-out through the
        /// factory.
        /// </summary>
        protected override AbstractMessage Process(SaveWarehouseCloseOutRequest request)
        {
            // The loaded warehouse, not the request DTO, goes to both the factory and the audit
            // text.
            var warehouse = warehouseRepository.FindById(request.Data.Warehouse.Id);
            var warehouseCloseOut = factory.Create(request.Data.Date, warehouse);
            repository.Save(warehouseCloseOut);
            // Registered after Save, so the audit event is written only if saving did not throw.
            auditory.Register(Audit.Event(AuditEventType.WarehouseCloseOut_Save, request)
                                  .Text(Msg.MSG_WAREHOUSE_CLOSE_OUT_SAVE, Audit.String(warehouse), request.Data.Date));
            return new SaveWarehouseCloseOutResponse();
        }
    }
}
