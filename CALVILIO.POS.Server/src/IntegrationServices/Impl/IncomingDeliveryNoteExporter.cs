/*
 * Builds the models for incoming delivery note exports. GetItemsToExport loads notes from the note
 * repository by business day, workplaces and processed flag, then sorts them. It then converts
 * each note to a model, passing supplier lookup by id and purchase order lookup by line id as
 * delegates into ToModel.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.POS.Bus.IntegrationServices;
    using CALVILIO.POS.Bus.IntegrationServices.DTOs;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Warehouse;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The document type is left open, so the same note export works with any writer passed to the
    /// base class.
    /// </summary>
    public class IncomingDeliveryNoteExporter<TDocument> : DocumentExporter<TDocument, IncomingDeliveryNoteModel>
    {
        private readonly IIncomingDeliveryNoteRepository repository;
        /// <summary>
        /// Used only through FindByLineId, which resolves the order behind a delivered line during
        /// conversion.
        /// </summary>
        private readonly IPurchaseOrderRepository orderRepository;
        private readonly ISupplierRepository supplierRepository;

        public IncomingDeliveryNoteExporter(IModelWriter<TDocument> writer,
                                            IIncomingDeliveryNoteRepository repository,
                                            IPurchaseOrderRepository orderRepository,
                                            ISupplierRepository supplierRepository)
            : base(writer)
        {
            this.repository = repository;
            this.orderRepository = orderRepository;
            this.supplierRepository = supplierRepository;
        }

        protected override string ElementName
        {
            get { return "IncomingDeliveryNotes"; }
        }

        /// <summary>
        /// Sorted by series, number and id, so the export order is stable for notes that share a
        /// series and number.
        /// </summary>
        protected override IEnumerable<IncomingDeliveryNoteModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            // Sorting and conversion are deferred, so the supplier and order lookups for each note
            // run only when the result is enumerated.
            return repository.FindByDate(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed)
                .OrderBy(x => x.SerialNumber.SerieName)
                .ThenBy(x => x.SerialNumber.Number)
                .ThenBy(x => x.Id)
                .Select(x => x.ToModel(supplierRepository.FindById, orderRepository.FindByLineId));
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
