/*
 * Parses a byte buffer into a ClientUpgrade.
 */
namespace CALVILIO.POS.Infrastructure.Update
{
    public interface IClientUpgradeParser
    {
        ClientUpgrade Parse(byte[] buffer);
    }
}
