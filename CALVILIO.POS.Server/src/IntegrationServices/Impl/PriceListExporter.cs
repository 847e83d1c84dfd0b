/*
 * Loads all price lists from the current session and maps each to a PriceListModel that the base
 * exporter writes and PriceListImporter reads back.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Exports every price list with its ticket type as VatIncluded, deleted lists included.
    /// </summary>
    public class PriceListExporter<TDocument> : MasterDataExporter<TDocument, PriceListModel>
    {
        public PriceListExporter(IModelWriter<TDocument> writer)
            : base(writer)
        {
        }

        /// <summary>
        /// Shared with the importer so the exported section is found on import.
        /// </summary>
        protected override string ElementName => "PriceLists";

        protected override IEnumerable<PriceListModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // TicketType is written as VatIncluded, and the importer assigns VatIncluded back to
            // TicketType.
            return UnitOfWork.CurrentSession.QueryOver<PriceList>()
                 .List()
                 .Select(list => new PriceListModel
                 {
                     Id = list.Id,
                     Name = list.Name,
                     VatIncluded = list.TicketType,
                     DeletionDate = list.DeletionDate.AsOptional("DeletionDate"),
                      
                 });
        }
    }
}
