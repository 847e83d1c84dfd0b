/*
 * Answers a create-workplace request by mapping a newly constructed, unsaved Workplace to the
 * edition DTO. The client gets the default field values to fill in, and no repository is touched
 * here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class CreateWorkplaceHandler(IMapper<Workplace, Bus.SystemManagement.DTOs.WorkplaceForEditionDTO> mapper) : AutoCommitMessageHandler<CreateWorkplaceRequest>
{
    protected override AbstractMessage Process(CreateWorkplaceRequest request)
        => new CreateWorkplaceResponse
        {
            Data = mapper.Map(new Workplace()),
        }; 
}
