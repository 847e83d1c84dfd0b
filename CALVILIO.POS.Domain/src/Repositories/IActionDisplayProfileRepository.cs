using CALVILIO.POS.Domain.Display;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Button layouts of the points of sale.
    /// </summary>
    public interface IActionDisplayProfileRepository : IRepository<ActionDisplayProfile>
    {
    }
}
