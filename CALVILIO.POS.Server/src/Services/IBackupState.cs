/*
 * Records backup reports from a message and arguments, and reads back the last report as a string.
 */
namespace CALVILIO.POS.Server.Services
{
    public interface IBackupState
    {
        public void Report(string message, params object[] args);
        string GetLastReport();
    }
}
