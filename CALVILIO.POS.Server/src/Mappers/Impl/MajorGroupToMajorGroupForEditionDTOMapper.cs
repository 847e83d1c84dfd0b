/*
 * Builds the edit view of a major group: its id, a name loaded through the translatable-string
 * store under a key made from the group id, the group's own families, and every family in the
 * repository for the editor to pick from. Both family lists pass through the same injected list
 * mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MajorGroupToMajorGroupForEditionDTOMapper : IMapper<MajorGroup, MajorGroupForEditionDTO>
{
    private readonly IFamilyRepository repository;
    private readonly IMapper<Family, FamilyInListDTO> mapper;
    private readonly ITranslatableStringDAO translatableStringDAO;

    public MajorGroupToMajorGroupForEditionDTOMapper(
        IFamilyRepository repository,
        IMapper<Family, FamilyInListDTO> mapper,
        ITranslatableStringDAO translatableStringDAO)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.translatableStringDAO = translatableStringDAO;
    }

    /// <summary>
    /// Each call reads the whole family repository, so the cost grows with the total number of
    /// families.
    /// </summary>
    public MajorGroupForEditionDTO Map(MajorGroup source)
    {
        return new MajorGroupForEditionDTO()
        {
            Id = source.Id,
            Name = translatableStringDAO.Load(DBTranslationKeys.MajorGroupName(source.Id), source.Name),
            Families = source.GetFamilies().Select(x => mapper.Map(x)).ToArray(),
            ExistingFamilies = repository.FindAll().Select(x => mapper.Map(x)).ToArray()
        };
    }
}
