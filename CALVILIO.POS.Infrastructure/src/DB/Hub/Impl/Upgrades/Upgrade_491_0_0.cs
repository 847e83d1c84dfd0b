/*
 * Upgrade step that returns every message's data set without any change.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;

public class Upgrade_491_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data) 
    { 
    }
}
