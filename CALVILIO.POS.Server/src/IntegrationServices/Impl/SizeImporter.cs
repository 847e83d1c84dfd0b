/*
 * Imports sizes keyed by their integration id. A missing size is created with that exact id, while
 * an existing one has its name and priority overwritten. Each item is flushed and evicted from the
 * session on its own, and items are ordered by priority.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using System;
using NHibernate.Exceptions;
using CALVILIO.POS.Domain.Services;
using NHibernate;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class SizeImporter<TDocument>(
        log4net.ILog logger, 
        IDocumentValidator<TDocument> validator, 
        IModelReader<TDocument> reader,
        IObjectPersister<ServerSettings> settingsStore)
        : Importer<TDocument, SizeModel>(logger, validator, reader, settingsStore)
    {
        protected override string ElementName => "Sizes";
        protected override void SaveItem(SizeModel model, GlobalData global)
        {
            // Get returns null when no row has this id.
            var size = UnitOfWork.CurrentSession.Get<Size>(model.Id) ;
            if (size == null)
            {
                size = new Size(model.Name, model.Priority).SetIdFromIntegrationServices(model.Id);
                // Replicate with ReplicationMode.Exception inserts the row under the model's id
                // instead of a generated one, and it throws if a row with that id already exists.
                UnitOfWork.CurrentSession.Replicate(size, ReplicationMode.Exception);
            }

            // These assignments also run for a newly created size, where they repeat the
            // constructor values.
            size.Name = model.Name;
            size.Priority = model.Priority;
            UnitOfWork.CurrentSession.Flush();
            // After the flush, the size is detached so that the session does not keep tracking it
            // across later items.
            UnitOfWork.CurrentSession.Evict(size);
        }
        
        protected override string FormatErrorMessage(SizeModel item) =>
            Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_SIZE, item.Id, item.Name);

        protected override Func<SizeModel, object> SortExpression => x => x.Priority;
    }
    
    [SerializeAs("Size")]
    public class SizeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
    }
}
