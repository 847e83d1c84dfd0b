using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    /// <summary>
    /// Provides an IDowngrade whose ApplyTo performs no change to data.
    /// </summary>
    public class Downgrade_816_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
        }
    }
}
