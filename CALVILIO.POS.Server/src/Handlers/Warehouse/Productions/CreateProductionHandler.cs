/*
 * Builds the editing DTO for a brand-new production by mapping a freshly constructed Production
 * for the sender's user id. Nothing is loaded from or stored in a repository here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class CreateProductionHandler : AutoCommitMessageHandler<CreateProductionRequest>
    {
        private readonly IProductionForEditionMapper mapper;

        public CreateProductionHandler(IProductionForEditionMapper mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateProductionRequest request)
        {
            // The user id is read with .Value, so this handler relies on the sender carrying a
            // user id.
            return new CreateProductionResponse()
            {
                Data = mapper.Map(new Production(), request.Sender.UserId.Value)
            };
        }
    }
}
