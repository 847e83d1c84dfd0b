using System;
using System.Threading.Tasks;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.NativeBridge.Tests
{
    /// <summary>
    /// Runs "UI thread" work on the calling thread: the tests drive no windows.
    /// </summary>
    internal class InlineUIThreadChecker : IUIThreadChecker
    {
        public bool IsUIThread => true;

        public void RunInUIThread(Action action) => action();

        public IAsyncResult RunInUIThreadAsync(Action action)
        {
            action();
            return Task.CompletedTask;
        }

        public static void Install() => UIThreadChecker.Initialize(new InlineUIThreadChecker());
    }
}
