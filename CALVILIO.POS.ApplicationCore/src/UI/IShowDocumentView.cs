/*
 * Declares a disposable view that binds to an RTF document given by name and stream.
 */
using System;
using System.IO;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
  public interface IShowDocumentView: IView, IDisposable
  {
    void BindToRtfDocument(string documentName, Stream stream);
  }
}
