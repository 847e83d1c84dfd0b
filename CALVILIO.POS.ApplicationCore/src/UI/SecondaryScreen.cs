/*
 * Shows a single form borderless and maximized on the first non-primary monitor, and keeps it in a
 * static slot so that a second call fails while that slot is set.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.Windows.Forms;
using System;
using System.Linq;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
    public class SecondaryScreen
    {
        public static Form CurrentForm { get; set; }
        public static bool Exists => Screen != null;
        /// <summary>
        /// Each read re-queries the attached monitors and returns null when only the primary
        /// display exists.
        /// </summary>
        private static Screen Screen
        {
            get
            {

                return Screen.AllScreens.FirstOrDefault(x => x.Primary == false);
            }
        }
        public static void ShowMaximized(Form formToShow)
        {

            if (Screen == null)
            {
                throw new ApplicationException(Localize.Text(Msg.MSG_SECONDARY_SCREEN_NOT_EXISTS));
            }

            // The slot stays filled after showing; only code that sets it back to null frees the
            // screen.
            if (CurrentForm != null)
            {
                throw new ApplicationException(Localize.Text(Msg.MSG_SECONDARY_SCREEN_IS_IN_USE));
            }

            CurrentForm = formToShow;
            CurrentForm.FormBorderStyle = FormBorderStyle.None;
            // The location is placed on the secondary monitor before maximizing, with manual start
            // positioning, so the window maximizes on that monitor.
            CurrentForm.Location = Screen.WorkingArea.Location;
            CurrentForm.WindowState = FormWindowState.Maximized;
            CurrentForm.StartPosition = FormStartPosition.Manual;
            CurrentForm.Show();
        }
    }
}
