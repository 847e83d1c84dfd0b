/*
 * Turns a Permission enum value into a DTO that carries its description text, the application it
 * belongs to, and its numeric value.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Security;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PermissionToPermissionDTOMapper : IMapper<Permission, PermissionDTO>
    {
        public PermissionDTO Map(Permission source)
        {
            // Id is the enum's integer value, and the description and application are read from
            // the value itself by helper calls.
            var permissionDTO = new PermissionDTO
                                    {
                                        Description = source.GetDescription(),
                                        Application = PermissionHelper.GetApplication(source),
                                        Id = (int)source
                                    };
            return permissionDTO;
        }
    }
}
