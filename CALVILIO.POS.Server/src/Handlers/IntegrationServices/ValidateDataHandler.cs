/*
 * Runs the integration service's Validate on the request data inside a transaction. It commits
 * only when validation succeeds and rolls back otherwise, so changes made during a failed
 * validation are discarded. Either way, the success flag and failure message are returned.
 */
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ValidateDataHandler : AbstractMessageHandler<ValidateDataRequest>
    {
        private readonly IXmlIntegrationService service;

        public ValidateDataHandler(IXmlIntegrationService service)
        {
            this.service = service;
        }

        public override Bus.Common.Messages.AbstractMessage Handle(ValidateDataRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                // If Validate throws, the using block disposes the transaction without committing
                // and no response is returned.
                var result = service.Validate(message.Data);
                var response = new ValidateDataResponse
                               {
                                   Success = result.Success,
                                   ErrorMessage = result.FailureMessage
                               };
                if (response.Success)
                {
                    transaction.Commit();
                }
                else
                {
                    transaction.Rollback();
                }

                return response;
            }
        }
    }
}
