/*
 * Upgrades a DataSet from a message's application version and message type.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IUpgradeService
    {
        DataSet Upgrade(string messageApplicationVersion, string messageType, DataSet data);
    }
}
