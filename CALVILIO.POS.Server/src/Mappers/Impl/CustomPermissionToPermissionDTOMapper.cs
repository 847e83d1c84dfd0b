/*
 * Converts a custom permission into a permission DTO, taking the application label from
 * GetDescription on its application type and using the permission's name as the description.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomPermissionToPermissionDTOMapper : IMapper<CustomPermission, PermissionDTO>
    {
        public PermissionDTO Map(CustomPermission source)
        {
            return new PermissionDTO{Application = source.ApplicationType.GetDescription(), Description = source.Name, Id = source.Id};
        }
    }
}
