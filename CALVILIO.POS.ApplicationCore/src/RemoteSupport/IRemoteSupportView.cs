using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.RemoteSupport
{
    /// <summary>
    /// Shows the remote support conditions; its buttons call Connect or Cancel on the presenter.
    /// </summary>
    public interface IRemoteSupportView : IView<IRemoteSupportPresenter>
    {
    }
}
