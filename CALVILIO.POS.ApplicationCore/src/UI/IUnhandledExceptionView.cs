/*
 * Shows the details of an unhandled exception passed to BindTo.
 */
using System;

namespace CALVILIO.POS.ApplicationCore.UI
{
    using Windows.Forms;

    public interface IUnhandledExceptionView : IView
    {
        void BindTo(Exception ex);
    }
}
