/*
 * Lists the two machine models, CI10 and CI5, that the CashInfinity code can tell apart.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    public enum MachineType
    {
        CI10,
        CI5
    }
}
