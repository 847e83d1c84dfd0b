/*
 * Builds a data summary for one workplace. The workplace is loaded only to read its
 * DBLanguageCode. An exporter created for the request's workplace id and that language exports the
 * data to a DataSet, which the summary factory turns into the summary returned. The load must come
 * first, since the exporter needs the language code.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Hub;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class GetWorkplaceDataSummaryHandler : AutoCommitMessageHandler<GetWorkplaceDataSummaryRequest>
    {
        private readonly IDBExporterFactory dbExporterFactory;
        private readonly IDataSummaryFactory factory;
        private readonly IWorkplaceRepository workplaceRepository;

        public GetWorkplaceDataSummaryHandler(IDBExporterFactory dbExporterFactory, IDataSummaryFactory factory, IWorkplaceRepository workplaceRepository)
        {
            this.dbExporterFactory = dbExporterFactory;
            this.factory = factory;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(GetWorkplaceDataSummaryRequest request)
        {
            var workplace = workplaceRepository.FindById(request.WorkplaceId);
            // The exporter is keyed by request.WorkplaceId, while the loaded workplace supplies
            // only the language code.
            var ds = dbExporterFactory.Create(request.WorkplaceId, workplace.DBLanguageCode).ExportToDataSet();
            var summary = factory.Create(ds);
            return new GetWorkplaceDataSummaryResponse { Summary = summary };
        }
    }
}
