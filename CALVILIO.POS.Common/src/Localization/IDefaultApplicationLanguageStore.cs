/*
 * Get and set contract for the stored default application language code.
 */
namespace CALVILIO.POS.Common.Localization
{
    public interface IDefaultApplicationLanguageStore
    {
        string GetDefaultLanguageCode();

        void SetDefaultLanguageCode(string name);
    }
}
