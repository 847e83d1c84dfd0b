/*
 * Passes a documents-processing request straight to IProcessDocumentsService and returns the
 * message the service produces as the response, adding no logic of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ProcessDocumentsHandler : AutoCommitMessageHandler<ProcessDocumentsRequest>
    {
        private readonly IProcessDocumentsService service;

        public ProcessDocumentsHandler(IProcessDocumentsService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(ProcessDocumentsRequest request)
        {
            return service.Process(request);
        }
    }
}
