/*
 * Turns an edit request into a response that carries the profile's edition DTO. Process takes the
 * id from the request, fetches the domain profile through the injected repository, and hands it to
 * the injected mapper, whose result becomes the response's Data. Both collaborators are set once
 * in the constructor and are only read afterwards.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

using DomainRepositories = CALVILIO.POS.Domain.Repositories;
using DomainDisplay = CALVILIO.POS.Domain.Display;
using BusDisplay = CALVILIO.POS.Bus.SystemManagement;
using CALVILIO.POS.Bus.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

/// <summary>
/// Loads one action display profile and maps it to the editing DTO. Nothing is changed here; saving
/// edits is handled elsewhere.
/// </summary>
public class EditActionDisplayProfileHandler : AutoCommitMessageHandler<EditActionDisplayProfileRequest>
{
    private readonly DomainRepositories.IActionDisplayProfileRepository repository;
    private readonly IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper;

    public EditActionDisplayProfileHandler(
        DomainRepositories.IActionDisplayProfileRepository repository,
        IMapper<DomainDisplay.ActionDisplayProfile, ActionDisplayProfileForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditActionDisplayProfileRequest request)
    {
        // Nothing here checks the lookup result, so for an id with no matching profile the outcome
        // is left to FindById and the mapper.
        var domain = repository.FindById(request.Id);
        var response = new EditActionDisplayProfileResponse();
        response.Data = mapper.Map(domain);
        return response;
    }
}
