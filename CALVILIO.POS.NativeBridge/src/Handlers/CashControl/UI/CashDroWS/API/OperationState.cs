/*
 * Immutable snapshot of an operation's progress: its execution status, plus the totals in, out,
 * and change that could not be given.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API
{
	public class OperationState
	{
		public OperationState(ExecutionStatus executionStatus, decimal totalIn, decimal totalOut, decimal changeNotAvailableAmount)
		{
			this.ExecutionStatus = executionStatus;
			this.TotalIn = totalIn;
			this.TotalOut = totalOut;
			this.ChangeNotAvailableAmount = changeNotAvailableAmount;
		}

		public ExecutionStatus ExecutionStatus { get; }

		/// <summary>
		/// True only for ExecutionStatus.Completed; every other status counts as not completed.
		/// </summary>
		public bool IsCompleted => this.ExecutionStatus == ExecutionStatus.Completed;

		public decimal TotalIn { get; }

		public decimal TotalOut { get; }

		public decimal ChangeNotAvailableAmount { get; }
	}
}
