/*
 * Lists every custom action button, mapped to ActionButtonDefinitionDTO, with no filtering and in
 * the order the repository returns them.
 */
using System.Linq;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class GetCustomActionButtonsHandler : AutoCommitMessageHandler<GetCustomActionButtonsRequest>
    {
        private readonly ICustomActionButtonRepository repository;
        private readonly IMapper<CustomActionButton, ActionButtonDefinitionDTO> mapper;


        public GetCustomActionButtonsHandler(ICustomActionButtonRepository repository, IMapper<CustomActionButton, ActionButtonDefinitionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetCustomActionButtonsRequest request)
        {
            // ToArray forces the deferred Select, so every button is mapped before Process returns
            // and not later, when the response is read.
            return new GetCustomActionButtonsResponse
            {
                Buttons = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
            };
        }

    }
}
