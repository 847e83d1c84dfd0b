/*
 * Collects cash-control actions in memory as they happen, so a caller can later drain them as one
 * batch with GetAllAndDiscard. Each Register, Show, Hide and Print method only appends the
 * matching CashControlAction in call order and touches no device or printer.
 */
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services.Impl
{
	public class CashControlActionRegistry : ICashControlActionRegistry
	{
		private List<CashControlAction> actions;

		public CashControlActionRegistry()
		{
			this.actions = new List<CashControlAction>();
		}

		public void RegisterInputOperation(string provider, string description, decimal amount, bool printReceipt)
		{
			this.actions.Add(new CashControlAction.InputOperation(provider, description, amount, printReceipt));
		}

		/// <summary>
		/// Always returns Printed and Registered as true, regardless of printReceipt; the operation
		/// is only queued here.
		/// </summary>
		public RegisterCashTransactionResultDTO RegisterOutputOperation(string provider, string description, decimal amount, bool printReceipt)
		{
			this.actions.Add(new CashControlAction.OutputOperation(provider, description, amount, printReceipt));

			return new RegisterCashTransactionResultDTO
			{
				Printed = true,
				Registered = true
			};
		}

		public void RegisterAuditEvent(AuditEventType type, string action, string details = "")
		{
			this.actions.Add(new CashControlAction.Audit(type, action, details));
		}

		public void UpdatePosAmountToCashControlAmount()
		{
			// Removes any earlier FixPosAmount before adding, so at most one is pending and it
			// sits at the end of the queue.
			this.actions.RemoveAll((CashControlAction x) => x.GetType() == typeof(CashControlAction.FixPosAmount));

			this.actions.Add(new CashControlAction.FixPosAmount());
		}

		public void ShowCashControlNotification()
		{
			this.actions.Add(new CashControlAction.ShowNotification());
		}

		public void HideCashControlNotification()
		{
			this.actions.Add(new CashControlAction.HideNotification());
		}

		public void PrintCloseDayResult(decimal remainingChange, decimal coinsValues, decimal notesValues)
		{
			this.actions.Add(new CashControlAction.PrintCloseDayResult(remainingChange, coinsValues, notesValues));
		}

		public IEnumerable<CashControlAction> GetAllAndDiscard()
		{
			// Swaps in a fresh list before returning a copy of the old one. Actions registered
			// after this call go into the next batch, and the caller gets an array the registry no
			// longer changes.
			List<CashControlAction> result = this.actions;
			this.actions = new List<CashControlAction>();
			return result.ToArray();
		}
	}
}
