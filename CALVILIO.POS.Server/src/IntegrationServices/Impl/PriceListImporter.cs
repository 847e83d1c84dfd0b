/*
 * Imports price lists from the PriceLists element, one list per model. SaveItem finds the list by
 * id or inserts a new one under that id. It then sets the name, the TicketType taken from
 * VatIncluded and the deletion date, and flushes and detaches the list. Error messages give the
 * list's id and name, and items are ordered by deletion date.
 */
using System;
using log4net;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PriceListImporter<TDocument> : Importer<TDocument, PriceListModel>
    {
        public PriceListImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName => "PriceLists";

        protected override void SaveItem(PriceListModel model, GlobalData global)
        {           
            var priceList = UnitOfWork.CurrentSession.Get<PriceList>(model.Id);
            if (priceList == null)
            {
                // Name and TicketType are set in the initializer so the replicated row already
                // holds them. The same values are assigned again below for lists that already
                // existed.
                priceList = new PriceList()
                {
                    Name = model.Name,
                    TicketType = model.VatIncluded
                }.SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(priceList, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(priceList, NHibernate.ReplicationMode.Exception);
            }

            priceList.Name = model.Name;
            priceList.TicketType = model.VatIncluded;          

            UpdateDeletionDate(priceList, model.DeletionDate);           
            // Flush writes the change immediately and Evict detaches the list from the session.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(priceList);
        }

        protected override string FormatErrorMessage(PriceListModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_SPECIAL_PRICE_LIST, item.Id, item.Name);
        }

        /// <summary>
        /// A list with a deletion date sorts by that date, while a list without one gets
        /// DateTime.MaxValue and sorts after it.
        /// </summary>
        protected override Func<PriceListModel, object> SortExpression => x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;
    }
}
