using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI
{
	/// <summary>
	/// Presenter of a card payment or refund on the pinpad; its result carries the card transaction.
	/// </summary>
	public interface ICardProcessorTransactionPresenter : IPresenterWithContext<CardProcessorTransactionContext, Result<CardTransactionDTO>>
	{
	}
}
