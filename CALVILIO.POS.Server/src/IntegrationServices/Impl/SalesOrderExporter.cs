/*
 * Supplies the sales orders of one business day for export under the SalesOrders element, mapping
 * each domain order to its model.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class SalesOrderExporter<TDocument> 
		: DocumentExporter<TDocument, SalesOrderModel>
	{
		private readonly ISalesOrderRepository repository;

		public SalesOrderExporter(IModelWriter<TDocument> writer, ISalesOrderRepository repository)
			: base(writer)
		{
			this.repository = repository;
		}

		protected override string ElementName
		{
			get { return "SalesOrders"; }
		}

		protected override IEnumerable<SalesOrderModel> GetItemsToExport(ExportDataParamsDTO @params)
		{
			// The repository filters by business day, by workplaces and by whether processed
			// orders are included; sorting by Id after Date gives orders that share a timestamp a
			// fixed order.
			return this.repository.FindByBusinessDay(@params.BusinessDay, @params.WorkplaceIds, @params.IncludeProcessed)
				.OrderBy(x => x.Date)
				.ThenBy(x => x.Id)
				.Select(x => x.ToModel());
		}
	}
}
