/*
 * ApplyTo has no steps, so every data set passes through unchanged.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_814_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
        }
    }
}
