namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API
{
    /// <summary>
    /// Execution status of a submitted command.
    /// </summary>
    public enum ExecutionStatus
    {
        /// <summary>
        /// Waiting for engine acknowledgment.
        /// </summary>
        PendingToAck = 0,

        /// <summary>
        /// Acknowledged and queued for execution.
        /// </summary>
        Queued = 1,

        /// <summary>
        /// Currently being executed.
        /// </summary>
        Executing = 2,

        /// <summary>
        /// Execution finished (success or error).
        /// </summary>
        Completed = 3
    }
}
