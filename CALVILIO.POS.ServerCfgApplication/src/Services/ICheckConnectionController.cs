/*
 * Runs a connection check for the given database settings and returns nothing.
 */
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface ICheckConnectionController
    {
        void Execute(HibernateSettings settings);
    }
}
