/*
 * Contract taking encrypted account and operation strings; only the account update returns a
 * string.
 */
namespace CALVILIO.POS.Infrastructure.Zapper
{
    public interface IZapperControlAPI
    {
        string UpdateAccount(string encryptedAccount);
        void SendOperations(string encryptedOperations);
    }
}
