/*
 * Imports customer types by id. A missing type is created under the id supplied by the
 * integration, and an existing type has its name and deletion date updated. Each item is flushed
 * and then evicted from the session.
 */
using System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class CustomerTypeImporter<TDocument> : Importer<TDocument, CustomerTypeModel>
	{
		public CustomerTypeImporter(ILog logger, IDocumentValidator<TDocument> validator, 
            IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore) 
            : base(logger, validator, reader, settingsStore)
		{            
		}

		protected override string ElementName
		{
			get { return "CustomerTypes"; }
		}

		protected override void SaveItem(CustomerTypeModel model, GlobalData global)
		{
            var existing = UnitOfWork.CurrentSession.Get<CustomerType>(model.Id);

            if (existing == null)
            {
                // Replicate with ReplicationMode.Exception inserts the entity under the given id
                // and throws if a row with that id already exists.
                existing = new CustomerType(model.Name).SetIdFromIntegrationServices(model.Id);
                UpdateDeletionDate(existing, model.DeletionDate);
                UnitOfWork.CurrentSession.Replicate(existing, ReplicationMode.Exception);
            }

            // For an existing entity the session tracks these changes and the Flush below writes
            // them; for a new entity they repeat values that are already set.
            existing.Name = model.Name;
            UpdateDeletionDate(existing, model.DeletionDate);

            UnitOfWork.CurrentSession.Flush();
            // Evicting after the flush detaches the entity, so the session does not keep it while
            // later items are imported.
            UnitOfWork.CurrentSession.Evict(existing);
		}

		protected override string FormatErrorMessage(CustomerTypeModel item)
		{
			return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_PREPARATION_TYPE, item.Id, item.Name);			
		}

        protected override Func<CustomerTypeModel, object> SortExpression
        {
            // A type with a present, non-null deletion date is keyed by that date. Every other
            // type gets DateTime.MaxValue, the largest date, which places it after all dated types
            // in an ascending sort.
            get { return x => x.DeletionDate.IsPresent && x.DeletionDate.HasValue ? x.DeletionDate.Value : DateTime.MaxValue; }
        }
	}
}
