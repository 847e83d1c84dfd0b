/*
 * Leaves every message's data set unchanged, because ApplyTo has no steps.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_680_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
        }
    }
}
