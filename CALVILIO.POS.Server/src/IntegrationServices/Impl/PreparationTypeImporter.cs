/*
 * Imports preparation types from the PreparationTypes element. SaveItem finds each type by id or
 * inserts it under that id, sets its name and deletion date, then flushes and detaches it.
 * Failures are reported with the type's id and name, and items are ordered by deletion date.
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
    public class PreparationTypeImporter<TDocument> : Importer<TDocument, PreparationTypeModel>
    {
        public PreparationTypeImporter(
            ILog logger,
            IDocumentValidator<TDocument> validator,
            IModelReader<TDocument> reader,
            IObjectPersister<ServerSettings> settingsStore)
            : base(logger, validator, reader, settingsStore)
        {
        }

        protected override string ElementName => "PreparationTypes";

        protected override void SaveItem(PreparationTypeModel model, GlobalData global)
        {           
            var preparationType = UnitOfWork.CurrentSession.Get<PreparationType>(model.Id);
            if (preparationType == null)
            {
                // A new type gets the integration id and deletion date first. Replicate with
                // ReplicationMode.Exception inserts it under that id and throws if that id already
                // exists.
                preparationType = new PreparationType(model.Name).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(preparationType, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(preparationType, NHibernate.ReplicationMode.Exception);
            }

            preparationType.Name = model.Name;        

            UpdateDeletionDate(preparationType, model.DeletionDate);           
            // Writing now and then evicting keeps the session from holding every imported type.
            UnitOfWork.CurrentSession.Flush();
            UnitOfWork.CurrentSession.Evict(preparationType);
        }

        protected override string FormatErrorMessage(PreparationTypeModel item)
        {
            return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_PREPARATION_TYPE, item.Id, item.Name);
        }

        /// <summary>
        /// Items with a present, non-null deletion date are keyed by that date, and all others by
        /// DateTime.MaxValue, the largest date.
        /// </summary>
        protected override Func<PreparationTypeModel, object> SortExpression => x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue;
    }
}
