/*
 * Declares the actions available on the account-registration presenter, whose context is the user
 * being edited.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    public interface IEditMyAgoraUserPresenter : IPresenterWithContext<MyAgoraUser, Result>
    {
        void Close();
        void RegisterUser(MyAgoraUser user);
        void ResetPassword();
    }
}
