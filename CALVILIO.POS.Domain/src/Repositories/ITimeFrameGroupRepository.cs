using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Groups of time frames.
    /// </summary>
    public interface ITimeFrameGroupRepository : IRepository<TimeFrameGroup>
    {
    }
}
