/*
 * Fills an already created database using the given Hibernate settings and language code.
 */
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public interface IDataLoader
    {
        void LoadData(HibernateSettings hibernateSettings, string languageCode);
    }
}
