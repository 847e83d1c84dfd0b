/*
 * Declares a disposable view whose write-only properties take a component's name, description and
 * download URL.
 */
using System;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
  public interface IComponentNotFoundView : IView, IDisposable
  {
    string Component { set; }
    string Description { set; }
    string DownloadUrl { set; }
  }
}
