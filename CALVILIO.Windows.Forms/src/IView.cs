/*
 * Screen abstraction exposing dialog display and result; the generic form adds presenter
 * attachment.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms;

public interface IView : IWin32Window, IDisposable {
    DialogResult DialogResult { get; set; }

    DialogResult ShowDialog(IWin32Window owner);
    DialogResult ShowDialog();
}

public interface IView<TPresenter> : IView {
    void AttachPresenter(TPresenter presenter);
}
