/*
 * Runs one card transaction on the pinpad for the amount in its context and reports the outcome
 * through SetCompleted or SetFailed. A zero amount completes at once with an empty DTO. Otherwise
 * the work is wrapped in a delegate that view.Start runs. The delegate titles the view, builds a
 * TransactionRequest wired to the view for cancel, progress and retry, and calls ProcessSale for
 * positive amounts or ProcessRefund for negative ones.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using log4net;
using CALVILIO.POS.Infrastructure.CardProcessor;
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Handlers.CardProcessor.UI
{
	public class CardProcessorTransactionPresenter : PresenterWithContext<CardProcessorTransactionContext, CardTransactionDTO>, ICardProcessorTransactionPresenter
	{
		private readonly IPinpad pinpad;

		private readonly ICardTransactionProgressView view;

		private readonly ILog log;

		public CardProcessorTransactionPresenter(IPinpad pinpad, ICardTransactionProgressView view, ILog log)
		{
			this.pinpad = pinpad;
			this.view = view;
			this.log = log;
		}

		public override void Execute()
		{
			decimal amount = Context.Amount;

			if (amount == decimal.Zero)
			{
				// si monto es cero no se realiza la transacción
				SetCompleted(new CardTransactionDTO());
				return;
			}

			Action<CardTransactionDTO> onSuccess = delegate (CardTransactionDTO result)
			{
				view.Report(Localize.Text(Msg.MSG_FINISH_CARD_OPERATION));
				SetCompleted(result);
			};

			// Given to the request as its failure handler; it logs the message, shows it in the
			// view and marks the presenter failed.
			Action<string> onFailure = delegate (string errorMessage)
				{
					log.WarnFormat("No se ha podido completar la transacción con el pinpad. Error: {0}", errorMessage);
					view.ShowError(errorMessage);
					SetFailed();
				};

			Action onSyncViewThreadTask = delegate ()
			{
				try
				{
					view.Title = amount > decimal.Zero
						? Localize.Text(Msg.MSG_PAYMENT_CARD_OPERATION)
						: Localize.Text(Msg.MSG_REFUND_CARD_OPERATION);

					view.Report(Localize.Text(Msg.MSG_START_CARD_OPERATION));

					var request = new TransactionRequest(amount, Context.Metadata)
						.IsCancelledWhen(() =>
						{
							// el cancel a veces tardaba en procesar
							Application.DoEvents();
							return view.IsCancelled;
						})
						.ReportWith(view.Report)
						.AskToRetryWith(view.AskToRetry)
						.OnTransactionSuccess(onSuccess)
						.OnTransactionFailure(onFailure);

					if (amount > decimal.Zero)
					{
						pinpad.ProcessSale(request);
					}
					else
					{
						pinpad.ProcessRefund(request);
					}
				}
				catch (Exception ex)
				{
					log.Warn("No se ha podido completar la transacción con el pinpad", ex);
					view.ShowError(Localize.Text(Msg.MSG_CARD_OPERATION_NOT_COMPLETED, ex.Message));
				}
				finally
				{
					// The dialog result is set to OK on every path, whether the transaction
					// succeeded, failed or threw.
					view.DialogResult = DialogResult.OK;
				}
			};

			view.Start(onSyncViewThreadTask);
		}
	}
}
