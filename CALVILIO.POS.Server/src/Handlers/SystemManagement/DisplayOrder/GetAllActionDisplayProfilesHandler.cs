/*
 * Builds the response for the profile list. Process reads every profile from the injected
 * repository, converts each one with the injected list mapper and stores the array in the
 * response's All field. The order of All follows whatever order FindAll returns.
 */
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

/// <summary>
/// Lists all action display profiles in their summary form for the management grid. An empty
/// repository yields an empty array, not null.
/// </summary>
public class GetAllActionDisplayProfilesHandler : AutoCommitMessageHandler<GetAllActionDisplayProfilesRequest>
{
    private readonly DomainRepositories.IActionDisplayProfileRepository repository;
    private readonly IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileInListDTO> mapper;

    public GetAllActionDisplayProfilesHandler(DomainRepositories.IActionDisplayProfileRepository repository, 
        IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllActionDisplayProfilesRequest request)
    {
        var response =  new GetAllActionDisplayProfilesResponse();
        // ToArray runs the query and the mapping at once, so the response holds finished DTOs
        // rather than a deferred sequence still tied to the repository.
        response.All = repository.FindAll().Select(x => mapper.Map(x)).ToArray();
        return response;
    }
}
