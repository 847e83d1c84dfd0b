/*
 * Returns every family whose ShowInPos flag is set, mapped to FamilyInListDTO, in the same way as
 * the visible-categories handler. No field of the request is read.
 */
using DomainCatalogue = CALVILIO.POS.Domain.Catalogue;
using DomainRepositories = CALVILIO.POS.Domain.Repositories;

using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;
public class GetAllVisibleFamiliesHandler : AutoCommitMessageHandler<GetAllVisibleFamiliesRequest>
{
    private readonly DomainRepositories.IFamilyRepository familyRepository;
    private readonly IMapper<DomainCatalogue.Family, FamilyInListDTO> mapper;

    public GetAllVisibleFamiliesHandler(DomainRepositories.IFamilyRepository familyRepository, IMapper<DomainCatalogue.Family, FamilyInListDTO> mapper)
    {
        this.familyRepository = familyRepository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllVisibleFamiliesRequest request)
    {
        // Families are mapped only after the ShowInPos filter, so hidden ones never reach the
        // mapper. With none visible, the response holds an empty array.
        var families = familyRepository.FindAll().Where(x => x.ShowInPos).Select(x => mapper.Map(x)).ToArray();

        return new GetAllVisibleFamiliesResponse
        {
            Families = families
        };
    }
}
