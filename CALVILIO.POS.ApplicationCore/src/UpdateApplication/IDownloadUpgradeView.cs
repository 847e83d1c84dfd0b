/*
 * Declares a disposable view that starts a countdown from a TimeSpan and shows message boxes. It
 * also shows itself, passing itself to a callback.
 */
using System;
using CALVILIO.Windows.Forms;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UpdateApplication
{
  public interface IDownloadUpgradeView : IView, IDisposable
  {
    void StartCountDownFrom(TimeSpan timespan);
    void ShowMessageBox(string message, string caption, MessageBoxIcon icon);
    void Show(Action<IDownloadUpgradeView> action);
  }
}
