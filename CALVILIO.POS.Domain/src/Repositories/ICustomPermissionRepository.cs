using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Custom permissions that can be granted to user profiles.
    /// </summary>
    public interface ICustomPermissionRepository : IRepository<CustomPermission>
    {
    }
}
