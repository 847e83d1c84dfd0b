/*
 * Contract for editing a MyAgoraUser given as context and ending with a Result; it offers
 * register, password reset and Close.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ApplicationCore.Modules
{
    public interface IEditMyAgoraUserPresenter : IPresenterWithContext<MyAgoraUser,Result>
    {
        void Close();
        void RegisterUser(MyAgoraUser user);
        void ResetPassword();
    }
}
