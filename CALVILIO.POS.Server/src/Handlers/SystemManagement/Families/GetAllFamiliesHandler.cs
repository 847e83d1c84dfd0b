/*
 * Returns every stored family as a FamilyInListDTO, mapping each repository result in turn, with
 * all mapping done before the response is built.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Families;

public class GetAllFamiliesHandler : AutoCommitMessageHandler<GetAllFamiliesRequest>
{
    private readonly IFamilyRepository repository;

    private readonly IMapper<Family, FamilyInListDTO> mapper;

    public GetAllFamiliesHandler(
        IFamilyRepository repository,
        IMapper<Family, FamilyInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllFamiliesRequest request)
    {
        // ToArray forces the lazy Select here; without it, mapping would run each time the
        // response's All was enumerated.
        return new GetAllFamiliesResponse
        {
            All = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
        };
    }
}
