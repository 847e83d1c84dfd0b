/*
 * View that asks the user to confirm a license owner and returns the answer.
 */
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    public interface IConfirmOwnerView : CALVILIO.Windows.Forms.IView
    {
        bool ConfirmOwner(LicenseOwner owner);
    }
}
