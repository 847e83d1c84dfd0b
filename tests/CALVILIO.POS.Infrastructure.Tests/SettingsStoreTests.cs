/*
 * Covers the three XML settings stores, each built on a file path and used through Load and Save.
 * ServerSettingsStore saves a ServerSettings object and, on Load, forces some module flags
 * according to the installation type. HibernateSettingsStore and LogSettingsStore edit existing
 * NHibernate and log4net files in place and change only the values they map. Every test works in
 * its own temporary folder, which the constructor creates and Dispose deletes with its contents.
 * xUnit makes a new instance per test.
 */
using System.Xml.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class SettingsStoreTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps concurrent or leftover runs from sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));

        public SettingsStoreTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Server_settings_are_written_to_their_file_and_read_back()
        {
            var file = Path.Combine(folder, "server.settings.xml");
            var store = new ServerSettingsStore(file);
            // Load on a missing file returns defaults, which are then edited and saved.
            var settings = store.Load();
            settings.InstallationType = InstallationType.Standalone;
            settings.HubUrl = "http://hub.test:8984";
            settings.EnableStockModule = true;

            store.Save(settings);
            // A second store instance on the same path shows the values are read back from the
            // file.
            var loaded = new ServerSettingsStore(file).Load();

            Assert.True(File.Exists(file));
            Assert.Equal("http://hub.test:8984", loaded.HubUrl);
            Assert.True(loaded.EnableStockModule);
        }

        [Fact]
        public void A_missing_server_settings_file_gives_the_defaults_and_writes_nothing()
        {
            var file = Path.Combine(folder, "server.settings.xml");

            var settings = new ServerSettingsStore(file).Load();

            Assert.Equal(new ServerSettings().HubUrl, settings.HubUrl);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void A_hub_client_never_loads_the_modules_only_a_hub_or_standalone_server_runs()
        {
            var file = Path.Combine(folder, "server.settings.xml");
            var store = new ServerSettingsStore(file);
            // A HubClient cannot run the stock or smart menu modules, so Load turns both off even
            // though they are saved as true.
            var settings = new ServerSettings { InstallationType = InstallationType.HubClient, EnableStockModule = true, EnableSmartMenuModule = true };
            store.Save(settings);

            var loaded = store.Load();

            Assert.False(loaded.EnableStockModule);
            Assert.False(loaded.EnableSmartMenuModule);
            // The file still says true, so the override is applied when loading and not when
            // saving.
            Assert.Contains("<EnableStockModule>true</EnableStockModule>", File.ReadAllText(file));
        }

        [Fact]
        public void A_hub_always_serves_kitchen_displays_and_never_loyalty()
        {
            var file = Path.Combine(folder, "server.settings.xml");
            var store = new ServerSettingsStore(file);
            // For a Hub, Load forces the kitchen display module on, loyalty off and the loyalty
            // URL to empty, whatever was saved.
            store.Save(new ServerSettings { InstallationType = InstallationType.Hub, EnableHttpKitchenDisplayModule = false, EnableIntegrationServicesLoyalty = true, LoyaltyProgramMemberUrl = "http://loyalty.test" });

            var loaded = store.Load();

            Assert.True(loaded.EnableHttpKitchenDisplayModule);
            Assert.False(loaded.EnableIntegrationServicesLoyalty);
            Assert.Equal(string.Empty, loaded.LoyaltyProgramMemberUrl);
        }

        [Fact]
        public void Hibernate_settings_are_read_from_and_written_into_the_configuration_file_keeping_its_other_properties()
        {
            var file = Path.Combine(folder, "hibernate.cfg.xml");
            XNamespace nh = "urn:nhibernate-configuration-2.2";
            // The property elements sit in the NHibernate configuration namespace, as they do in a
            // real configuration file.
            new XDocument(new XElement(nh + "hibernate-configuration",
                new XElement(nh + "session-factory",
                    Property(nh, "connection.provider", "NHibernate.Connection.DriverConnectionProvider"),
                    Property(nh, "dialect", "NHibernate.Dialect.MsSql2012Dialect"),
                    Property(nh, "connection.driver_class", "NHibernate.Driver.MicrosoftDataSqlClientDriver"),
                    Property(nh, "connection.connection_string", "Data Source=db.test;Initial Catalog=pos;User ID=sa;Password=secret"),
                    Property(nh, "show_sql", "false")))).Save(file);
            var store = new HibernateSettingsStore(file);

            // Server and DBName are parsed out of the connection string's Data Source and Initial
            // Catalog, while Dialect is read from its own property.
            var settings = store.Load();
            Assert.Equal("db.test", settings.Server);
            Assert.Equal("pos", settings.DBName);
            Assert.Equal("NHibernate.Dialect.MsSql2012Dialect", settings.Dialect);

            settings.DBName = "other";
            store.Save(settings);

            Assert.Equal("other", new HibernateSettingsStore(file).Load().DBName);
            // show_sql is not part of the settings, so finding it after Save shows the file was
            // edited rather than rewritten from the settings alone.
            Assert.Contains("show_sql", File.ReadAllText(file));
        }

        [Fact]
        public void Log_levels_default_to_info_where_the_file_lacks_a_logger_and_are_saved_in_place()
        {
            var file = Path.Combine(folder, "log4net.config");
            // The file has a root level of WARN and two named loggers. The integration-services
            // and interceptor levels come from the logger elements with those names.
            File.WriteAllText(file,
                "<log4net><appender name=\"File\" /><root><level value=\"WARN\" /></root>" +
                "<logger name=\"IntegrationServiceLog\"><level value=\"DEBUG\" /></logger>" +
                "<logger name=\"InterceptorLog\"><level value=\"ERROR\" /></logger></log4net>");
            var store = new LogSettingsStore(file);

            var settings = store.Load();
            Assert.Equal("WARN", settings.RootLevel);
            Assert.Equal("DEBUG", settings.IntegrationServicesLevel);

            settings.RootLevel = "ERROR";
            store.Save(settings);

            Assert.Equal("ERROR", store.Load().RootLevel);
            Assert.Contains("appender", File.ReadAllText(file));
            // A file with an empty root and no logger elements must give INFO for a missing
            // logger.
            Assert.Equal("INFO", new LogSettingsStore(WriteLog4NetWithoutLoggers()).Load().InterceptorLevel);
        }

        private string WriteLog4NetWithoutLoggers()
        {
            var file = Path.Combine(folder, "bare.log4net.config");
            File.WriteAllText(file, "<log4net><root /></log4net>");
            return file;
        }

        /// <summary>
        /// Builds one NHibernate property element, with its name attribute and text value, in the
        /// given namespace.
        /// </summary>
        private static XElement Property(XNamespace nh, string name, string value)
        {
            return new XElement(nh + "property", new XAttribute("name", name), value);
        }
    }
}
