/*
 * Copies a size's id, name and priority into its DTO, with no lookups.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SizeToSizeDTOMapper : IMapper<Size, SizeDTO>
    {
        public SizeDTO Map(Size source)
        {
            return new SizeDTO
            {
                Id = source.Id,
                Name = source.Name,
                Priority = source.Priority
            };
        }
    }
}
