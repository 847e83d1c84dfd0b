/*
 * Maps an add-in role to its DTO by copying fields directly. Min and Max become MinAddins and
 * MaxAddins, and the style is converted by the injected style mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AddinRoleToAddinRoleDTOMapper : IMapper<AddinRole, AddinRoleDTO>
    {
        private readonly IMapper<Domain.Style, StyleDTO> styleMapper;

        public AddinRoleToAddinRoleDTOMapper(IMapper<Domain.Style,StyleDTO> styleMapper)
        {
            this.styleMapper = styleMapper;
        }

        public AddinRoleDTO Map(AddinRole source)
        {
            return new AddinRoleDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           MinAddins = source.Min,
                           MaxAddins = source.Max,
                           AdditionMode = source.AdditionMode,
                           Style = styleMapper.Map(source.Style),
                           UsePreparationType = source.UsePreparationType
                       };
        }
    }
}
