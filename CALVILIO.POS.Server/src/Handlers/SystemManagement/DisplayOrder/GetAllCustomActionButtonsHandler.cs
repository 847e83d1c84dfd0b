/*
 * Fills the response for the custom button list. Process pulls all custom action buttons from the
 * injected repository, maps each one into its list DTO through the injected mapper and puts the
 * resulting array in All. No filtering or sorting happens here, so All matches FindAll
 * one-for-one.
 */
using System.Linq;

using DomainDisplay = CALVILIO.POS.Domain.Display;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;

using BusDisplay = CALVILIO.POS.Bus.SystemManagement;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;

/// <summary>
/// Lists every custom action button in summary form. The mapper method group is passed straight to
/// Select; an empty repository gives an empty array.
/// </summary>
public class GetAllCustomActionButtonsHandler : AutoCommitMessageHandler<GetAllCustomActionButtonsRequest>
{
    private readonly DomainRepositories.ICustomActionButtonRepository repository;
    private readonly IMapper<DomainDisplay.CustomActionButton, CustomActionButtonInListDTO> mapper;

    public GetAllCustomActionButtonsHandler(DomainRepositories.ICustomActionButtonRepository repository, 
        IMapper<DomainDisplay.CustomActionButton, CustomActionButtonInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllCustomActionButtonsRequest request)
    {
        var response =  new GetAllCustomActionButtonsResponse();
        // Passing mapper.Map as a method group works the same as a lambda that calls it. ToArray
        // forces the read and every mapping to finish before the response is returned.
        response.All = repository.FindAll().Select(mapper.Map).ToArray();
        return response;
    }
}
