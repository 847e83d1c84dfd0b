/*
 * Builds the pending hub data for workplaces: either the ids in the request or, when that list is
 * null, every workplace. Each workplace is exported to XML, stored on its hub comms with the
 * server's version, and audited in its own transaction. The session is cleared after each one
 * before moving to the next.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using System;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class GenerateWorkplaceDataHandler : AbstractMessageHandler<GenerateWorkplaceDataRequest>
    {
        private readonly IDBExporterFactory exporterFactory;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IHubCommsRepository hubCommsRepository;
        private readonly ISystemEnvironment environment;
        private readonly IAuditEventDAO audit;

        public GenerateWorkplaceDataHandler(IDBExporterFactory exporterFactory, IAuditEventDAO audit, IWorkplaceRepository workplaceRepository, IHubCommsRepository hubCommsRepository, ISystemEnvironment environment)
        {
            this.exporterFactory = exporterFactory;
            this.audit = audit;
            this.workplaceRepository = workplaceRepository;
            this.hubCommsRepository = hubCommsRepository;
            this.environment = environment;
        }

        public override AbstractMessage Handle(GenerateWorkplaceDataRequest message)
        {
            // Only null falls back to all workplaces; an empty array processes none.
            var souceIds = message.WorkplaceIds ??
                         workplaceRepository.FindAll()
                                            .Select(w => w.Id)
                                            .ToArray();
            foreach (var workplaceId in souceIds)
            {
                // One transaction per workplace, so a failure part way leaves the earlier
                // workplaces committed.
                using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
                {
                    // Raises the deadlock priority for this session inside the transaction before
                    // the export reads run.
                    UnitOfWork.CurrentSession.CreateSQLQuery("SET DEADLOCK_PRIORITY HIGH").ExecuteUpdate();
                    var workplace = workplaceRepository.FindById(workplaceId);
                    var hubComms = hubCommsRepository.FindByWorkplace(workplace);
                    var exporter = exporterFactory.Create(workplace.Id, workplace.DBLanguageCode);
                    string xml = exporter.ExportToXml();
                    // Pending data is tagged with the server's ApplicationVersion, which clients
                    // later receive as the data Version.
                    hubComms.StorePendingData(environment.ApplicationVersion, xml);
                    audit.Register(Audit.Event(AuditEventType.Hub_GenerateWorkplaceData, message)
                                     .Text(Res.Msg.MSG_GENERATE_WORKPLACE_DATA, Audit.String(workplace)));
                    transaction.Commit();
                }
                // Clearing the session and forcing a collection drops the entities and the XML
                // string of this workplace before the next export loads its own.
                UnitOfWork.CurrentSession.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            return new GenerateWorkplaceDataResponse();
        }
    }
}
