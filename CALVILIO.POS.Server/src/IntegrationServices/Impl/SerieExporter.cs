/*
 * Exports the document series used by workplaces, with their type and last number, under a Series
 * element. This happens only on a Hub installation; other installations export nothing.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class SerieExporter<TDocument> : MasterDataExporter<TDocument, SerieModel> 
	{
		private readonly IObjectPersister<ServerSettings> settingsStore;

		public SerieExporter(IModelWriter<TDocument> writer, IObjectPersister<ServerSettings> settingsStore)
			: base(writer)
		{
			this.settingsStore = settingsStore;
		}

		protected override string ElementName
		{
			get { return "Series"; }
		}
		
		protected override IEnumerable<SerieModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
		{
			if (this.settingsStore.Load().InstallationType != InstallationType.Hub)
			{
				return Enumerable.Empty<SerieModel>();
			}

			// Each workplace contributes its six series, so one series assigned to several slots
			// or workplaces is listed once per assignment. LastNumber is wrapped as found under
			// the name LastNumber.
			return UnitOfWork.CurrentSession.QueryOver<Workplace>().List()
				.SelectMany(x => new[] {
					x.BasicInvoiceSerie,
					x.StandardInvoiceSerie,
					x.BasicRefundSerie,
					x.StandardRefundSerie,
					x.DeliveryNoteSerie,
					x.SalesOrderSerie
				})
				.Select(serie => new SerieModel
				{
					Name = serie.Name,
					DocumentType = serie.DocumentType,
					LastNumber = serie.LastNumber.AsFound("LastNumber")
				});
		}
	}
}
