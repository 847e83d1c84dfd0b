/*
 * Contract with two parameterless actions: validating account status and sending new payments.
 */
namespace CALVILIO.POS.Infrastructure.Zapper
{
    public interface IZapperControlService
    {
        void ValidateAccountStatus();
        void SendNewPayments();
    }
}
