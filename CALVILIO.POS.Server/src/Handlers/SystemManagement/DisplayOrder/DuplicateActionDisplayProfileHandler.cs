/*
 * Builds an unsaved copy of an action display profile for editing. It loads the profile, maps it
 * to an edition DTO, and returns that DTO with its id reset and its name passed through
 * GetCopyOfText. The repository is only read, and no copy is stored by this handler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

public class DuplicateActionDisplayProfileHandler : AutoCommitMessageHandler<DuplicateActionDisplayProfileRequest>
{
    private readonly IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper;
    private readonly DomainRepositories.IActionDisplayProfileRepository repository;

    public DuplicateActionDisplayProfileHandler(IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper, DomainRepositories.IActionDisplayProfileRepository repository)
    {
        this.mapper = mapper;
        this.repository = repository;
    }

    protected override AbstractMessage Process(DuplicateActionDisplayProfileRequest request)
    {
        var domain = repository.FindById(request.Id);
        var dto = mapper.Map(domain);
        // Setting Id to 0 drops the source profile's identity from the copy; apart from the name,
        // every other mapped value stays as the mapper produced it.
        dto.Id = 0;
        dto.Name = dto.Name.GetCopyOfText();

        return new DuplicateActionDisplayProfileResponse() { Data = dto };
    }
}
