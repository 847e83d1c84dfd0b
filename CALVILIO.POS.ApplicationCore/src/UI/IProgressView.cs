/*
 * Progress dialog contract. Show runs the given action and passes it the view itself, so the
 * action can update Title, Message and DynamicMessage and can check CancelProcess to stop early.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
    using Windows.Forms;

    public interface IProgressView : IView
    {
        void Show(string title, string message, Action<IProgressView> action);

        void ShowMessageBox(string message, string caption, MessageBoxIcon icon);

        string Title { get; set; }
        string Message { get; set; }
        string DynamicMessage { get; set; }
        bool CancelProcess { get; }
    }
}
