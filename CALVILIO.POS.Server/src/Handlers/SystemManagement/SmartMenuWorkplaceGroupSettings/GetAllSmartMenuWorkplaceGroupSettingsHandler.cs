/*
 * Answers a list request by reading every stored settings entry and projecting each one through a
 * list-DTO mapper. This mapper is separate from the edit-DTO mapper that the create, duplicate and
 * edit handlers inject.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuWorkplaceGroupSettings;
    using SmartMenuWorkplaceGroupSettings = CALVILIO.POS.Domain.Restaurant.SmartMenuWorkplaceGroupSettings;
using PosGroup = CALVILIO.POS.Domain.Restaurant.PosGroup;

/// <summary>
/// Lists every settings entry mapped to the list DTO; an empty repository yields an empty array.
/// </summary>
public class GetAllSmartMenuWorkplaceGroupSettingsHandler : AutoCommitMessageHandler<GetAllSmartMenuWorkplaceGroupSettingsRequest>
{
    private readonly ISmartMenuWorkplaceGroupSettingsRepository repository;
    private readonly IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsInListDTO> mapper;

    public GetAllSmartMenuWorkplaceGroupSettingsHandler(ISmartMenuWorkplaceGroupSettingsRepository repository,
        IMapper<SmartMenuWorkplaceGroupSettings, SmartMenuWorkplaceGroupSettingsInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllSmartMenuWorkplaceGroupSettingsRequest request)
    {
        // ToArray forces the projection inside Process, so each entity is mapped before the
        // auto-committing base finishes its work. The response then carries a materialized array
        // rather than a deferred query, in the order FindAll returns.
        return new GetAllSmartMenuWorkplaceGroupSettingsResponse
        {
            All = repository.FindAll().Select(mapper.Map).ToArray()
        };
    }
}
