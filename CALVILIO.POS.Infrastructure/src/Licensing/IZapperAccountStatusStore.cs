/*
 * Saves a Zapper account status string and loads it back as a ZapperAccountStatus.
 */
namespace CALVILIO.POS.Infrastructure.Licensing
{
    public interface IZapperAccountStatusStore
    {
        void Save(string status);
        ZapperAccountStatus Load();
    }
}
