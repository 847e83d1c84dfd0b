using System;

namespace CALVILIO.POS.Infrastructure.System
{
    /// <summary>
    /// Initialize must run before any other member. Until then the checker is null and every call
    /// throws NullReferenceException.
    /// </summary>
    public static class UIThreadChecker
    {
        private static IUIThreadChecker checker;

        public static void Initialize(IUIThreadChecker checker)
        {
            UIThreadChecker.checker = checker;
        }

        public static bool IsUIThread => checker.IsUIThread;

        public static void Invoke(Action action)
        {
            checker.RunInUIThread(action);
        }

        public static void BeginInvoke(Action action)
        {
            // Returns without waiting and discards the async result.
            checker.RunInUIThreadAsync(action);
        }
    }
}
