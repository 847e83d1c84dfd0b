/*
 * Exports the tickets that are currently open in the requested format and returns them as a
 * string. Unlike the other export handlers, it opens no transaction of its own and does not roll
 * back. It runs through the AutoCommitMessageHandler base's Process.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.IntegrationServices;

namespace CALVILIO.POS.Server.Handlers.IntegrationServices
{
    public class ExportOpenedTicketsHandler : AutoCommitMessageHandler<ExportOpenedTicketsRequest>
    {
        private readonly IIntegrationServiceFactory factory;

        public ExportOpenedTicketsHandler(IIntegrationServiceFactory factory)
        {
            this.factory = factory;
        }

        protected override AbstractMessage Process(ExportOpenedTicketsRequest request)
        {
            var data = factory.Create(request.Format).ExportOpenedTickets(request.Params);
            return new ExportOpenedTicketsResponse
            {
                Data = data
            };
        }
    }
}
