using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    public static class With
    {
        /// <summary>
        /// Builds the action now but runs it later, so the cursor is saved when the action runs,
        /// not when it is built.
        /// </summary>
        public static Action WaitCursor(Action action)
        {
            return () =>
                       {
                           // The application could be the same instance but a different form each time 
                           // it is executed.
                           var original = Cursor.Current;
                           Cursor.Current = Cursors.WaitCursor;
                           // Pumps pending messages so the wait cursor is drawn before a long
                           // action blocks the UI thread.
                           Application.DoEvents();

                           action();

                           // This is not in a finally block, so if the action throws, the wait
                           // cursor stays in place.
                           Cursor.Current = original;
                       };
        }
    }
}
