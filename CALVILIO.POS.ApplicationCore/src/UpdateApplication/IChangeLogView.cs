/*
 * Declares a view typed to the pending-upgrade presenter that is bound to a PendingUpgrade.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Update;

namespace CALVILIO.POS.ApplicationCore.UpdateApplication
{
  public interface IChangeLogView : IView<IApplyPendingUpgradePresenter>
  {
    void BindTo(PendingUpgrade pendingUpgrade);
  }
}
