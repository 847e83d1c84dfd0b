/*
 * Copies a major group's id and stored name into its list DTO, with no translation lookup for the
 * name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class MajorGroupToMajorGroupInListDTOMapper : IMapper<MajorGroup, MajorGroupInListDTO>
{
    public MajorGroupInListDTO Map(MajorGroup source)
    {
        return new MajorGroupInListDTO()
        {
            Id = source.Id,
            Name = source.Name
        };
    }
}
