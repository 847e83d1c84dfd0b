/*
 * Applies an Excel file of translations to the digital menu resources and returns the result for
 * more editing, without saving it. The request's current edits are applied and flushed first, and
 * the importer then works on that state. The rolled-back transaction leaves the database as it
 * was. Problems from the import come back as text in ErrorMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources
{
    public class ImportDigitalMenuResourcesHandler : AbstractMessageHandler<ImportDigitalMenuResourcesRequest>
    {
        private readonly IDigitalMenuResourcesImporter importer;
        private readonly IDigitalMenuResourcesRepository repository;
        private readonly IMapper<Domain.Catalogue.DigitalMenuResources, DigitalMenuResourcesForEditionDTO> mapper;

        public ImportDigitalMenuResourcesHandler(IDigitalMenuResourcesImporter importer, IDigitalMenuResourcesRepository repository, IMapper<Domain.Catalogue.DigitalMenuResources, DigitalMenuResourcesForEditionDTO> mapper)
        {
            this.importer = importer;
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(ImportDigitalMenuResourcesRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var resources = repository.Get();
                resources.ReferenceLanguageCode = message.ReferenceLanguageCode;
                resources.SetItems(message.Languages, message.Items);
                // The flush makes the request's edits visible in the session before the importer
                // runs.
                UnitOfWork.CurrentSession.Flush();

                string errorMessage;
                // The error text is returned to the client alongside the mapped resources.
                importer.Import(resources, message.ExcelContent, out errorMessage);
                
                transaction.Rollback();

                // Mapping runs after the rollback and uses the entity object as it was modified in
                // memory.
                return new ImportDigitalMenuResourcesResponse { Data = mapper.Map(resources), ErrorMessage = errorMessage };
            }
        }
    }
}
