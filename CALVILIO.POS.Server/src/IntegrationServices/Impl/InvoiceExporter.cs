/*
 * Exports the invoices of one business day for the given workplaces under the "Invoices" element.
 * The repository call can include or leave out processed invoices.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class InvoiceExporter<TDocument> : DocumentExporter<TDocument, InvoiceModel>
    {
        private readonly IInvoiceRepository repository;

        public InvoiceExporter(IModelWriter<TDocument> writer, IInvoiceRepository repository)
            : base(writer)
        {
            this.repository = repository;
        }

        protected override string ElementName
        {
            get { return "Invoices"; }
        }

        protected override IEnumerable<InvoiceModel> GetItemsToExport(ExportDataParamsDTO @params)
        {
            // Sorting by creation date and then by Id gives a fixed output order, even when two
            // invoices share the same creation time.
            return repository.FindByBusinessDay(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed)
                             .OrderBy(x => x.CreationDate)
                             .ThenBy(x => x.Id)
                             .Select(x => x.ToModel());
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
