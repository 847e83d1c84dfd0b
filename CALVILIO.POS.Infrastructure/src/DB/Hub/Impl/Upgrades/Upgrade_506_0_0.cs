/*
 * Upgrade step whose ApplyTo does nothing for any message type.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;

public class Upgrade_506_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data) 
    { 
    }
}
