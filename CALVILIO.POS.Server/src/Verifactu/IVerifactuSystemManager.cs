/*
 * Start and stop contract for the Verifactu subsystem.
 */
namespace CALVILIO.POS.Server.Verifactu;

public interface IVerifactuSystemManager
{
    void Start();
    void Stop();
}
