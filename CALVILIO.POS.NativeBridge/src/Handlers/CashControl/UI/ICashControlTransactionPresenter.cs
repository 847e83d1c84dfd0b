using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	/// <summary>
	/// Presenter of a cash payment through the cash machine; its result carries the net amount the
	/// machine was asked for.
	/// </summary>
	public interface ICashControlTransactionPresenter : IPresenterWithContext<CashControlTransactionContext, Result<decimal>>
	{
	}
}
