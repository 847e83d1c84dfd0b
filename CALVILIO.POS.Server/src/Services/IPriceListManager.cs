/*
 * Start and Stop lifecycle for the price list manager.
 */
namespace CALVILIO.POS.Server.Services;

public interface IPriceListManager
{
    void Start();
    void Stop();
}
