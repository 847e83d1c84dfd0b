/*
 * Supplies the starting form for a new tablet action display profile by mapping a default
 * TabletActionDisplayProfile to the shared edit DTO; the request carries nothing that is read.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class CreateTabletActionDisplayProfileHandler : AutoCommitMessageHandler<CreateTabletActionDisplayProfileRequest>
{
    /// <summary>
    /// Declared on the ActionDisplayProfile base type, which is the same mapper type the smartphone
    /// and web POS handlers use.
    /// </summary>
    private readonly IMapper<ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper;

    public CreateTabletActionDisplayProfileHandler(
        IMapper<ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(CreateTabletActionDisplayProfileRequest request)
    {
        return new CreateTabletActionDisplayProfileResponse
        {
            Data = mapper.Map(new TabletActionDisplayProfile())
        };
    }
}
