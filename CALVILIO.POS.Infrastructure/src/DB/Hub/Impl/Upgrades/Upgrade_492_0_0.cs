/*
 * Upgrade step whose ApplyTo leaves the message type and data untouched.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;

public class Upgrade_492_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data) 
    { 
    }
}
