using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.PrepareLogFiles
{
    /// <summary>
    /// Starts the tool that gathers the log files.
    /// </summary>
    public interface IPrepareLogFilesPresenter : IPresenter<Result>
    {
    }
}
