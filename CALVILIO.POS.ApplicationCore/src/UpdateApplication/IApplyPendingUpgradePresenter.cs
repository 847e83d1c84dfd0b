/*
 * Declares a presenter typed with PendingUpgrade and Result, whose two commands are upgrading the
 * system and cancelling.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Update;

namespace CALVILIO.POS.ApplicationCore.UpdateApplication
{
  public interface IApplyPendingUpgradePresenter:IPresenterWithContext<PendingUpgrade,Result>
  {
    void UpgradeSystem();

    void Cancel();
  }
}
