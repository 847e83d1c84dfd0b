using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	/// <summary>
	/// Presenter that lets the cash machine change money for the customer.
	/// </summary>
	public interface IGiveChangeFromCashControlPresenter : IPresenter<Result>
	{
	}
}
