/*
 * Runs a MiniDB version check and returns nothing.
 */
namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IMiniDBVersionChecker
    {
        void Check();
    }
}
