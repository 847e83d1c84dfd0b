/*
 * Defines the kinds of cash-control action that the registry queues, with one nested subclass per
 * kind. Each instance reports its kind through Type, which is the runtime class name, for example
 * "InputOperation" or "PrintCloseDayResult". Every subclass stamps Date with the current time
 * truncated to seconds at construction. The subclasses that carry data expose only get-only
 * properties set in the constructor, so an action cannot change once created.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.Services
{
	public abstract class CashControlAction
	{
		/// <summary>
		/// The value comes from the concrete subclass, so renaming a nested class changes the Type
		/// string that consumers see.
		/// </summary>
		public string Type
		{
			get
			{
				return GetType().Name;
			}
		}

		/// <summary>
		/// Protected, so CashControlAction is never created directly; only subclasses are
		/// instantiated.
		/// </summary>
		protected CashControlAction()
		{
		}

		public class ShowNotification : CashControlAction
		{
			public ShowNotification()
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
			}

			public System.DateTime Date { get; }
		}

		public class HideNotification : CashControlAction
		{
			public HideNotification()
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
			}

			public System.DateTime Date { get; }
		}

		public class Audit : CashControlAction
		{
			public System.DateTime Date { get; }

			public AuditEventType EventType { get; }

			public string Action { get; }

			public string Details { get; }

			public Audit(AuditEventType eventType, string action, string details)
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
				this.EventType = eventType;
				this.Action = action;
				this.Details = details;
			}
		}

		public class InputOperation : CashControlAction
		{
			public System.DateTime Date { get; }

			public string Provider { get; }

			public string Description { get; }

			public decimal Amount { get; }

			public bool PrintReceipt { get; }

			public InputOperation(string provider, string description, decimal amount, bool printReceipt)
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
				this.Provider = provider;
				this.Description = description;
				this.Amount = amount;
				this.PrintReceipt = printReceipt;
			}
		}

		public class OutputOperation : CashControlAction
		{
			public System.DateTime Date { get; }

			public string Provider { get; }

			public string Description { get; }

			public decimal Amount { get; }

			public bool PrintReceipt { get; }

			public OutputOperation(string provider, string description, decimal amount, bool printReceipt)
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
				this.Provider = provider;
				this.Description = description;
				this.Amount = amount;
				this.PrintReceipt = printReceipt;
			}
		}

		/// <summary>
		/// Carries nothing but its date; the registry keeps at most one pending instance of this
		/// kind.
		/// </summary>
		public class FixPosAmount : CashControlAction
		{
			public System.DateTime Date { get; }

			public FixPosAmount()
			{
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
			}
		}

		/// <summary>
		/// Holds the same three totals as CashControlStatusResult, together with the moment the
		/// action was created.
		/// </summary>
		public class PrintCloseDayResult : CashControlAction
		{
			public PrintCloseDayResult(decimal remainingChange, decimal coinsValues, decimal notesValues)
			{
				this.RemainingChange = remainingChange;
				this.CoinsValues = coinsValues;
				this.NotesValues = notesValues;
				this.Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
			}

			public System.DateTime Date { get; }

			public decimal RemainingChange { get; }

			public decimal CoinsValues { get; }

			public decimal NotesValues { get; }
		}
	}
}
