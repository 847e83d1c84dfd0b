/*
 * Loads every stored preparation order through the current unit-of-work session and projects each
 * into a PreparationOrderModel that the base exporter writes; the fields match what
 * PreparationOrderImporter reads back.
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
    /// Exports every preparation order, deleted ones included, under the PreparationOrders element.
    /// </summary>
    public class PreparationOrderExporter<TDocument> : MasterDataExporter<TDocument, PreparationOrderModel>
    {
        public PreparationOrderExporter(IModelWriter<TDocument> writer)
            : base(writer)
        {
        }

        /// <summary>
        /// Matches the importer's element name, so an exported section can be imported again.
        /// </summary>
        protected override string ElementName => "PreparationOrders";

        protected override IEnumerable<PreparationOrderModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            // List() runs the query at once; the projection is lazy and runs as the base class
            // enumerates. The start flags use AsFound, so the importer's IfPresent applies them.
            return UnitOfWork.CurrentSession.QueryOver<PreparationOrder>()
                 .List()
                 .Select(order => new PreparationOrderModel
                 {
                     Id = order.Id,
                     Name = order.Name,
                     Priority = order.Priority,
                     CanBeRequested = order.CanBeRequested,
                     OnRequestedStartPreparation = order.OnRequestedStartPreparation.AsFound("OnRequestedStartPreparation"),
                     OnPendingPreparationStartCooking = order.OnPendingPreparationStartCooking.AsFound("OnPendingPreparationStartCooking"),
                     DeletionDate = order.DeletionDate.AsOptional("DeletionDate")
                 });
        }
    }
}
