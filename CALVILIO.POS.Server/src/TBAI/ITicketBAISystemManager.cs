/*
 * Start and stop contract for the TicketBAI subsystem.
 */
namespace CALVILIO.POS.Server.TBAI;

public interface ITicketBAISystemManager
{
    void Start();
    void Stop();
}
