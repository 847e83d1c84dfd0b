/*
 * Supplies the numeric identifier of the point of sale.
 */
namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IPosIdProvider
    {
        int GetPosId();
    }
}
