/*
 * Maps a scale section to its DTO, keeping the section value and reducing the linked family to its
 * id and name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ScaleSectionToScaleSectionDTOMapper : IMapper<ScaleSection, ScaleSectionDTO>
    {
        public ScaleSectionDTO Map(ScaleSection source)
        {
            // The family DTO is built inline rather than by another mapper. source.Family is
            // dereferenced, so it must not be null.
            return new ScaleSectionDTO
            {
                Family = new FamilyForSectionDTO
                {
                    Id = source.Family.Id,
                    Name = source.Family.Name
                },
                Section = source.Section
            };
        }
    }
}
