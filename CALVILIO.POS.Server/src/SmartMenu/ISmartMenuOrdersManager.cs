/*
 * Lifecycle contract for the smart menu orders process: start, stop and reconnect.
 */
namespace CALVILIO.POS.Server.SmartMenu;

public interface ISmartMenuOrdersManager
{
    void Start();
    void Stop();
    void Reconnect();
}
