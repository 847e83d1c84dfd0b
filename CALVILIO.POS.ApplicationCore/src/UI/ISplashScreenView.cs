/*
 * Splash screen whose Initialize and Cancel events drive startup. Status updates may come from any
 * thread.
 */
using System;

namespace CALVILIO.POS.ApplicationCore.UI
{
    public interface ISplashScreenView : Windows.Forms.IView
    {
        void UpdateStatusFromAnyThread(string status);
        event Action Initialize;
        event Action Cancel;
        void HideCancelButton();
    }
}
