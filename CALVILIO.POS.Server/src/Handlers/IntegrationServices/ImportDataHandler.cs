/*
 * Imports data in the requested format inside a transaction and reports the result. The
 * transaction is committed only when the import reports success. Otherwise it is rolled back and
 * the failure message is returned as ErrorMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ImportDataHandler : AbstractMessageHandler<ImportDataRequest>
    {
        private readonly IIntegrationServiceFactory factory;

        public ImportDataHandler(IIntegrationServiceFactory factory)
        {
            this.factory = factory;
        }

        public override AbstractMessage Handle(ImportDataRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                // If Import throws instead of returning a result, neither Commit nor Rollback is
                // called here.
                var result = factory.Create(message.Format).Import(message.Data);
                var response = new ImportDataResponse
                {
                    Success = result.Success,
                    ErrorMessage = result.FailureMessage
                };

                // The commit-or-rollback decision uses only the Success flag copied from the
                // import result.
                if (response.Success)
                {
                    tx.Commit();
                }
                else
                {
                    tx.Rollback();
                }

                return response;
            }
        }
    }
}
