using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// User profiles.
    /// </summary>
    public interface IUserProfileRepository : IRepository<UserProfile>
    {
    }
}
