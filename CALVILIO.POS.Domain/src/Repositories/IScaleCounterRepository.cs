using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// Counters of the scale system.
    /// </summary>
    public interface IScaleCounterRepository : IRepository<ScaleCounter>
    {
    }
}
