namespace CALVILIO.Common.System
{
    /// <summary>
    /// Runs the given action once, when disposed.
    /// </summary>
    public class DisposableAction : IDisposable
    {
        private Action action;

        public DisposableAction(Action action)
        {
            this.action = action;
        }

        public void Dispose()
        {
            var toRun = action;
            action = null;
            toRun?.Invoke();
        }
    }
}
