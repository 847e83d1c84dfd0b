namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashGuard.API
{
    /// <summary>
    /// Validator status code.
    /// </summary>
    public enum CashGuardOperationResult
    {
        /// <summary>
        /// Success.
        /// </summary>
        Ok = 0,
        /// <summary>
        /// Device busy.
        /// </summary>
        Busy,
        /// <summary>
        /// Device generate error.
        /// </summary>
        Error,
        /// <summary>
        /// Device reported a warning.
        /// </summary>
        Warning,
        /// <summary>
        /// Input value isn't valid.
        /// </summary>
        InputParamError,
        /// <summary>
        /// Device is closed.
        /// </summary>
        Closed,
        /// <summary>
        /// Device responds is time out.
        /// </summary>
        Timeout,
        /// <summary>
        /// Command send failed.
        /// </summary>
        SendFailed,
        /// <summary>
        /// There is rest in bill split unit.
        /// </summary>
        PayoutRest,
        /// <summary>
        /// Device port error.
        /// </summary>
        PortError,
        /// <summary>
        /// Pay clear error.
        /// </summary>
        PayClearError,
        /// <summary>
        /// Payout limit error.
        /// </summary>
        PayOutLimit,
        /// <summary>
        /// Not supported function.
        /// </summary>
        NotSupported
    }

    /// <summary>
    /// CashGuard status.
    /// </summary>
    public enum CashGuardStatus
    {
        /// <summary>
        /// Device is idle.
        /// </summary>
        Idle,
        /// <summary>
        /// Device is busy.
        /// </summary>
        Busy,
        /// <summary>
        /// Device generate error.
        /// </summary>
        Error,
        /// <summary>
        /// Device payin disabled.
        /// </summary>
        PayinDisabled
    }

    /// <summary>
    /// Introduced operation listener.
    /// </summary>
    public interface ICashGuardListener
    {
        /// <summary>
        /// Handle introduced operation.
        /// </summary>
        /// <param name="status">Current cashguard status.</param>
        /// <param name="introducedAmount">Introduced amount.</param>
        void HandleStatusChange(CashGuardStatus status, int introducedAmount);
    }
}
