/*
 * Answers a create-map request with whatever IMapDAO.Create returns. The new map data goes back to
 * the client as the response Data. This handler adds no validation or auditing of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class CreateMapHandler : AutoCommitMessageHandler<CreateMapRequest>
    {
        private readonly IMapDAO service;

        public CreateMapHandler(IMapDAO service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(CreateMapRequest request)
        {
            var data = service.Create();

            return new CreateMapResponse() { Data = data };
        }
    }
}
