/*
 * Server configuration view with overloaded BindTo methods for server settings, database settings,
 * and the default language among the available ones. A write-only flag toggles web POS
 * configuration.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
    public interface IConfigureServerView : IView<IConfigureServerPresenter>
    {
        void BindTo(ServerSettings serverSettings);
        
        void BindTo(HibernateSettings hibernateSettings);
        
        void BindTo(string defaultLanguage, string[] availableLanguages);

        bool EnableWebPosConfiguration { set; }
    }
}
