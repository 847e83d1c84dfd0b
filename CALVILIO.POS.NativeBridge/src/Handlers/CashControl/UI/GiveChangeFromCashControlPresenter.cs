using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	public class GiveChangeFromCashControlPresenter : Presenter, IGiveChangeFromCashControlPresenter
	{
		private readonly ICashControlService cashControl;

		public GiveChangeFromCashControlPresenter(ICashControlService cashControl)
		{
			this.cashControl = cashControl;
		}

		/// <summary>
		/// Changing money leaves the machine's total as it was, so nothing is registered; the
		/// service shows any machine error itself.
		/// </summary>
		public override void Execute()
		{
			this.cashControl.GiveChange();
			this.SetCompleted();
		}
	}
}
