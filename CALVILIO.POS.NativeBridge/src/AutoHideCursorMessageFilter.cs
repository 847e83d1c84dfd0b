/*
 * Hides the mouse pointer after three seconds without mouse movement and shows it again on the
 * next move. A single instance registers itself with the WinForms message loop when the static
 * Instance is created. Each WM_MOUSEMOVE seen by PreFilterMessage shows the pointer and restarts
 * the timer, and the timer's tick stops it and hides the pointer. Enable and Disable switch hiding
 * on and off, and isCursorVisible keeps Cursor.Hide and Cursor.Show calls paired.
 */
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace CALVILIO.POS.NativeBridge
{
    public class AutoHideCursorMessageFilter : IMessageFilter
    {
        private const int WM_MOUSEMOVE = 0x0200;

        private readonly Timer timer;
        private bool isCursorVisible;
        private bool enabled;

        public static readonly AutoHideCursorMessageFilter Instance = new AutoHideCursorMessageFilter();

        private AutoHideCursorMessageFilter()
        {
            isCursorVisible = true;
            enabled = true;

            HideCursor();

            timer = new Timer { Enabled = false, Interval = 3000 };
            timer.Tick += (d, e) =>
            {
                timer.Enabled = false;
                HideCursor();
            };

            Application.AddMessageFilter(this);
        }

        public void Enable()
        {
            enabled = true;
            HideCursor();
        }

        public void Disable()
        {
            enabled = false;
            ShowCursor();
        }

        public bool PreFilterMessage(ref Message m)
        {
            if(m.Msg == WM_MOUSEMOVE)
            {
                // Turning the timer off and on again restarts the 3000 ms countdown, so the
                // pointer hides three seconds after the last move.
                timer.Enabled = false;
                ShowCursor();

                timer.Enabled = true;
            }

            // Returning false lets every message continue to its control.
            return false;
        }

        private void HideCursor()
        {
            if (!enabled)
                return;

            lock (this)
            {
                if (isCursorVisible)
                {
                    Cursor.Hide();
                    isCursorVisible = false;
                }
            }
        }

        private void ShowCursor()
        {
            lock (this)
            {
                if (!isCursorVisible)
                {
                    Cursor.Show();
                    isCursorVisible = true;
                }
            }
        }
    }
}
