/*
 * Imports preparation orders from the PreparationOrders element, creating or updating one order
 * per model. SaveItem finds the order by id or inserts it under that id. It copies the name,
 * priority and request setting, applies two optional flags with one consistency check, then
 * flushes and detaches the order. Items are ordered by deletion date.
 */
using System;
using log4net;
using CALVILIO.POS.Bus.IntegrationServices;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class PreparationOrderImporter<TDocument> : Importer<TDocument, PreparationOrderModel>
    {
        public PreparationOrderImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName => "PreparationOrders";

        protected override void SaveItem(PreparationOrderModel model, GlobalData global)
        {
            var order = UnitOfWork.CurrentSession.Get<PreparationOrder>(model.Id);
            if (order == null)
            {
                // A new order gets the integration id and deletion date before Replicate, which
                // inserts it under that id and throws if the row exists.
                order = new PreparationOrder(model.Name, model.Priority).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(order, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(order, NHibernate.ReplicationMode.Exception);
            }

            order.Name = model.Name;
            order.Priority = model.Priority;
            order.CanBeRequested = model.CanBeRequested;
            // Starting preparation on request needs CanBeRequested. With CanBeRequested false, a
            // present true throws ArgumentException and a present false is stored. An absent value
            // skips the check and keeps the current setting.
            model.OnRequestedStartPreparation.IfPresent(value => {
                if (!model.CanBeRequested && value)
                {
                    throw new ArgumentException(Localize.Text(Res.Msg.MSG_PREPARATION_ORDER_MUST_BE_REQUESTED_FOR_START_COOKING, model.Name));
                }
                order.OnRequestedStartPreparation = value;
            });

            model.OnPendingPreparationStartCooking.IfPresent(value => order.OnPendingPreparationStartCooking = value);

            UpdateDeletionDate(order, model.DeletionDate);
            // Flush sends the insert or update now, and Evict detaches the order so the session
            // stops tracking it for later items.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(order);
        }

        protected override string FormatErrorMessage(PreparationOrderModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_PREPARATION_ORDER, item.Id, item.Name);
        }

        protected override Func<PreparationOrderModel, object> SortExpression => x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;
    }
}
