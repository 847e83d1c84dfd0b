/*
 * Exports all data in the requested format as a string inside a transaction that is rolled back
 * once the export returns, so changes made during the export are not kept.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ExportDataHandler : AbstractMessageHandler<ExportDataRequest>
    {
        private readonly IIntegrationServiceFactory factory;

        public ExportDataHandler(IIntegrationServiceFactory factory)
        {
            this.factory = factory;
        }

        public override AbstractMessage Handle(ExportDataRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var data = factory.Create(message.Format).ExportAllToString(message.Params, true);
                // The exported string is already in hand, so rolling back the transaction's
                // changes does not affect what is returned.
                tx.Rollback();
                return new ExportDataResponse
                {
                    Data = data
                };
            }
        }
    }
}
