/*
 * Transaction error states: none, or not found on one side.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public enum AgoraPaymentsTransactionError
    {
        None,
        NotFoundInAgora,
        NotFoundInAdyen
    }
}
