/*
 * ApplyTo returns at once, leaving the data set unchanged.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_856_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {

        }
    }
}
