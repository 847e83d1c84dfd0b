/*
 * Reports whether code is running on the UI thread and runs actions there, either synchronously or
 * asynchronously.
 */
namespace CALVILIO.POS.Infrastructure.System
{
    public interface IUIThreadChecker
    {
        bool IsUIThread { get; }

        void RunInUIThread(Action action);

        IAsyncResult RunInUIThreadAsync(Action action);
    }
}
