/*
 * View of the MyAgoraUser editor, filled by BindTo with the user object.
 */
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IEditMyAgoraUserView : IView<IEditMyAgoraUserPresenter>
    {
        void BindTo(MyAgoraUser user);
    }
}
