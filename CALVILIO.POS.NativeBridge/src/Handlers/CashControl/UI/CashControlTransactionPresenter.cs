/*
 * Works out the net cash that a ticket's payments move through the cash-control service and, once
 * the service answers, rewrites the last cash payment to match what was actually collected.
 * Execute starts failed and completes with that net amount, either at once when it is zero or from
 * the service callback.
 */
using System.Linq;

using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
	public class CashControlTransactionContext
	{
		public CashControlTransactionContext(decimal amountToPay, PaymentDTO[] introducedPayments)
		{
			this.AmountToPay = amountToPay;
			this.IntroducedPayments = introducedPayments;
		}

		public decimal AmountToPay { get; private set; }
		public PaymentDTO[] IntroducedPayments { get; private set; }
	}

	public class CashControlTransactionPresenter :
		PresenterWithContext<CashControlTransactionContext, decimal>,
		ICashControlTransactionPresenter
	{
		private readonly ICashControlService cashControl;

		public CashControlTransactionPresenter(ICashControlService cashControl)
		{
			this.cashControl = cashControl;
		}
        
		public override void Execute()
		{
			// Set first so the presenter stays failed unless one of the completion paths below is
			// reached.
			this.SetFailed();

			var amountToPayInCash = GetAmountToPayInCash(this.Context.IntroducedPayments);
			var amountToPayChange = GetChangeAmountInCash(this.Context.IntroducedPayments, this.Context.AmountToPay);

			// Example: cash payments 20 and 50, amount to pay 60, change 10 gives 70 - 10 = 60
			// sent to the service.
			var cashControlTransactionAmount = amountToPayInCash - amountToPayChange;
			// A zero net amount completes without calling the service.
			if (cashControlTransactionAmount == 0)
			{
				this.SetCompleted(cashControlTransactionAmount);
			}
			else
			{
				this.cashControl.ApplyTransaction(
					cashControlTransactionAmount,
					result =>
					{
						// True when the collected amount has the same sign as the amount to pay,
						// or either is zero; only then are payments rewritten.
						if(result.CollectedAmount * this.Context.AmountToPay >= 0)
						{
							var lastCashPayment = this.Context.IntroducedPayments.Last(x => x.IsCash);
							var otherCashPayments = this.Context.IntroducedPayments.Where(x => x.IsCash).Except(lastCashPayment.AsList());
							// Keeps the cash payments summing to the collected amount: with cash
							// 20 and 50 and 70 collected, the last becomes 70 - 20 = 50.
							lastCashPayment.Amount = result.CollectedAmount - otherCashPayments.Sum(x => x.Amount);
						}

						this.SetCompleted(cashControlTransactionAmount);
					});
			}
		}

		private static decimal GetAmountToPayInCash(System.Collections.Generic.IEnumerable<PaymentDTO> payments)
		{
			return payments.Where(x => x.IsCash).Sum(x=>x.Amount);
		}

		private static decimal GetChangeAmountInCash(PaymentDTO[] payments, decimal amountToPay)
		{
			var calculator = new PaymentCalculator();

			// Change counts only when the change method id is 1; any other id, or no id, yields 0.
			return calculator.GetChangeMethodId(payments, amountToPay).Convert(methodId => methodId == 1
							? calculator.GetChangeAmount(payments, amountToPay)
							: 0M)
				.GetValueOr(0M);
		}
	}
}
