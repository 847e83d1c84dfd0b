/*
 * Exports one business day's delivery notes under DeliveryNotes, limited to the given workplaces
 * and optionally including notes already processed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class DeliveryNoteExporter<TDocument> : DocumentExporter<TDocument, DeliveryNoteModel>
    {
        private readonly IDeliveryNoteRepository repository;

        public DeliveryNoteExporter(IModelWriter<TDocument> writer,
			IDeliveryNoteRepository repository) : base(writer)
        {
            this.repository = repository;
        }

		protected override string ElementName
		{
			get { return "DeliveryNotes"; }
		}

		protected override IEnumerable<DeliveryNoteModel> GetItemsToExport(ExportDataParamsDTO @params)
		{
			var deliveryNotes = repository.FindByBusinessDay(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed);
			// Ordering by creation date, with Id breaking ties, gives a repeatable order; ToModel
			// converts each note lazily as the result is enumerated.
			return deliveryNotes.OrderBy(x => x.CreationDate).ThenBy(x => x.Id).Select(x => x.ToModel());
		}
    }
}
