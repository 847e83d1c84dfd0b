/*
 * Applying this step changes nothing, because ApplyTo has an empty body.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.DB.Hub;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_872_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
        }
    }
}
