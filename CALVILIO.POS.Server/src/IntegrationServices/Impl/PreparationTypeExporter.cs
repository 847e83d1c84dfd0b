/*
 * Loads all preparation types from the current session and maps each to a PreparationTypeModel for
 * the base exporter; PreparationTypeImporter reads the same three fields back.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Exports every preparation type, including deleted ones, with only its id, name and deletion
    /// date.
    /// </summary>
    public class PreparationTypeExporter<TDocument> : MasterDataExporter<TDocument, PreparationTypeModel>
    {
        public PreparationTypeExporter(IModelWriter<TDocument> writer)
            : base(writer)
        {
        }

        /// <summary>
        /// Same element name as the importer, so the section round-trips.
        /// </summary>
        protected override string ElementName => "PreparationTypes";

        protected override IEnumerable<PreparationTypeModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // DeletionDate goes through AsOptional; on import, an item whose deletion date is
            // present with a value sorts by that date ahead of live items.
            return UnitOfWork.CurrentSession.QueryOver<PreparationType>()
                 .List()
                 .Select(preparationType => new PreparationTypeModel
                 {
                     Id = preparationType.Id,
                     Name = preparationType.Name,
                     DeletionDate = preparationType.DeletionDate.AsOptional("DeletionDate")
                 });
        }
    }
}
