/*
 * Answers an edit request for a custom action button with its edition DTO. Process fetches the
 * button by the request's id, passes it through the injected mapper and places the mapped form in
 * the response's Data. The repository and mapper arrive through the constructor and are the
 * handler's only state.
 */
using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;

using BusDisplay = CALVILIO.POS.Bus.SystemManagement;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

/// <summary>
/// Loads one custom action button and maps it to the form used for editing. This handler only
/// reads; the button is not modified.
/// </summary>
public class EditCustomActionButtonHandler : AutoCommitMessageHandler<EditCustomActionButtonRequest>
{
    private readonly DomainRepositories.ICustomActionButtonRepository repository;
    private readonly IMapper<DomainDisplay.CustomActionButton, CustomActionButtonForEditionDTO> mapper;

    public EditCustomActionButtonHandler(
        DomainRepositories.ICustomActionButtonRepository repository,
        IMapper<DomainDisplay.CustomActionButton, CustomActionButtonForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditCustomActionButtonRequest request)
    {
        var button = repository.FindById(request.Id);
        // No null check sits between the lookup and Map, so an id with no button leaves the result
        // to those two calls.
        var data = mapper.Map(button);
        var response = new EditCustomActionButtonResponse();
        response.Data = data;
        return response;
    }
}
