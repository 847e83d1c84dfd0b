using System;
using System.Windows.Forms;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
    public class ControlBasedUIThreadChecker : IUIThreadChecker
    {
        private readonly Control control;

        public ControlBasedUIThreadChecker()
        {
            // Reading Handle creates the window handle on this thread and binds the control to it.
            // The instance must therefore be built on the UI thread, or InvokeRequired and Invoke
            // refer to the wrong thread.
            control = new Control();
            var dummy = control.Handle;
        }

        public bool IsUIThread => !control.InvokeRequired;

        public void RunInUIThread(Action action)
        {
            control.Invoke(action);
        }

        public IAsyncResult RunInUIThreadAsync(Action action)
        {
            return control.BeginInvoke(action);
        }
    }
}
