/*
 * Exports master data in the requested format as a string inside a transaction that is rolled back
 * once the export returns, so changes made during the export are not kept.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ExportMasterDataHandler : AbstractMessageHandler<ExportMasterDataRequest>
    {
        private readonly IIntegrationServiceFactory factory;

        public ExportMasterDataHandler(IIntegrationServiceFactory factory)
        {
            this.factory = factory;
        }

        public override AbstractMessage Handle(ExportMasterDataRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var data = factory.Create(message.Format).ExportMasterDataToString(message.Params);
                // The rollback runs after the string has been produced, so the response still
                // carries the full export.
                tx.Rollback();
                return new ExportMasterDataResponse
                {
                    Data = data
                };
            }
        }
    }
}
