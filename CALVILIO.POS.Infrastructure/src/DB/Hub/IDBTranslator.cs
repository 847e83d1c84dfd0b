/*
 * Translates a DataSet's contents into a given language, or back to the default language.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public interface IDBTranslator
    {
        void ToLanguage(string languageCode, DataSet data);

        void ToDefault(DataSet data);
    }
}
