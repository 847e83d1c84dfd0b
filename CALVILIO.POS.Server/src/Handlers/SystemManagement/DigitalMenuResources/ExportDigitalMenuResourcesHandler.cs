/*
 * Exports the digital menu resources as they stand in the editor, without saving them. The stored
 * entity is loaded and given the request's reference language and items. It is then flushed so the
 * exporter works on the updated state, exported, and the transaction is rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources
{
    public class ExportDigitalMenuResourcesHandler : AbstractMessageHandler<ExportDigitalMenuResourcesRequest>
    {
        private readonly IDigitalMenuResourcesExporter _exporter;
        private readonly IDigitalMenuResourcesRepository _repository;

        public ExportDigitalMenuResourcesHandler(IDigitalMenuResourcesExporter exporter, IDigitalMenuResourcesRepository repository)
        {
            _exporter = exporter;
            _repository = repository;
        }

        public override AbstractMessage Handle(ExportDigitalMenuResourcesRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var resources = _repository.Get();
                resources.ReferenceLanguageCode = message.ReferenceLanguageCode;
                resources.SetItems(message.Languages, message.Items);
                // The flush pushes the pending edits into the open transaction, so the export
                // reflects changes that were never committed.
                UnitOfWork.Current.Flush();
                var response = new ExportDigitalMenuResourcesResponse {Data = _exporter.Export(resources) };
                // The response is built before the rollback, and the rollback throws away the
                // applied edits, so exporting leaves stored data unchanged.
                transaction.Rollback();
                return response;
            }
        }
    }
}
