/*
 * Loads the family named by the request's Id and returns it mapped to FamilyForEditionDTO, the
 * same shape that DuplicateFamilyHandler adjusts and SaveFamilyHandler consumes.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class EditFamilyHandler : AutoCommitMessageHandler<EditFamilyRequest>
{
    private readonly IFamilyRepository repository;

    private readonly IMapper<Family, FamilyForEditionDTO> mapper;

    public EditFamilyHandler(
        IFamilyRepository repository, 
        IMapper<Family, FamilyForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(EditFamilyRequest request)
    {
        // The request Id goes unchanged to FindById, and no transaction is opened here, unlike in
        // the handlers that derive from AbstractMessageHandler.
        var family = repository.FindById(request.Id);

        return new EditFamilyResponse
        {
            Data = mapper.Map(family)
        };
    }
}
