/*
 * Exposes one parameterless Get that returns the WebAdmin object.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IWebAdminRepository
    {
        WebAdmin Get();
    }
}
