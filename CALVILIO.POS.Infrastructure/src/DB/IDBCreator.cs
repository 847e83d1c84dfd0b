/*
 * Creates a database from Hibernate settings, either as an empty database or by generating the
 * schema in an existing one.
 */
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Infrastructure.DB
{
    public interface IDBCreator
    {
        void CreateFrom(HibernateSettings hibernateSettings);

        void CreateEmptyDB(HibernateSettings hibernateSettings);

        void GenerateSchemaInExistingDB(HibernateSettings hibernateSettings);
    }
}
