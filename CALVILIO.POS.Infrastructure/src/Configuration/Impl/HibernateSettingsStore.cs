/*
 * Reads and writes four session-factory properties of an NHibernate XML configuration file:
 * connection string, connection provider, dialect and driver class. Load and Save each open the
 * file afresh with an XmlDocument and find the properties by XPath in the NHibernate configuration
 * namespace. Save changes only those four values and writes the whole document back, so the rest
 * of the file is kept. Nothing is cached between calls, so each Load reflects the file as it is at
 * that moment.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.IO;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class HibernateSettingsStore : IObjectPersister<HibernateSettings>
    {
        readonly string nhibernateConfigurationFile;

        /// <summary>
        /// Resolves to hibernate.cfg.xml in the application domain's base directory; the
        /// parameterless constructor uses it.
        /// </summary>
        public static string DefaultNHibernateConfigurationFile
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hibernate.cfg.xml");
            }
        }

        public HibernateSettingsStore() : this(DefaultNHibernateConfigurationFile) { }

        public HibernateSettingsStore(string nhibernateConfigurationFile)
        {
            this.nhibernateConfigurationFile = nhibernateConfigurationFile;
        }

        public string FileName
        {
            get
            {
                return nhibernateConfigurationFile;
            }
        }

        public HibernateSettings Load()
        {
            var doc = new global::System.Xml.XmlDocument();
            doc.Load(nhibernateConfigurationFile);
            global::System.Xml.XmlNamespaceManager ns = new global::System.Xml.XmlNamespaceManager(doc.NameTable);
            // The configuration elements are in this namespace, so the XPath steps need the nh
            // prefix bound to it to match anything.
            ns.AddNamespace("nh", "urn:nhibernate-configuration-2.2");
            // SelectSingleNode gives null when a property is absent, so all four property elements
            // must exist in the file for Load to succeed.
            var connectionString = doc.SelectSingleNode(
                                                        "/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.connection_string']",
                                                        ns).InnerText;
            var connectionProvider = doc.SelectSingleNode(
                                                        "/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.provider']",
                                                        ns).InnerText;
            var dialect = doc.SelectSingleNode(
            "/nh:hibernate-configuration/nh:session-factory/nh:property[@name='dialect']",
            ns).InnerText;
            var driverClass = doc.SelectSingleNode(
            "/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.driver_class']",
            ns).InnerText;
            // Arguments follow the constructor's order (provider, dialect, driver, connection
            // string), not the order in which they were read.
            return new HibernateSettings(connectionProvider, dialect, driverClass, connectionString);
        }

        /// <summary>
        /// Save has the same requirement as Load: all four property elements must already exist,
        /// because it only fills in text and never adds elements.
        /// </summary>
        public void Save(HibernateSettings hibernateSettings)
        {
            var doc = new global::System.Xml.XmlDocument();
            doc.Load(nhibernateConfigurationFile);
            global::System.Xml.XmlNamespaceManager ns = new global::System.Xml.XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("nh", "urn:nhibernate-configuration-2.2");
            doc.SelectSingleNode("/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.connection_string']", ns).InnerText = hibernateSettings.ConnectionString;
            doc.SelectSingleNode("/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.provider']", ns).InnerText = hibernateSettings.ConnectionProvider;
            doc.SelectSingleNode("/nh:hibernate-configuration/nh:session-factory/nh:property[@name='dialect']", ns).InnerText = hibernateSettings.Dialect;
            doc.SelectSingleNode("/nh:hibernate-configuration/nh:session-factory/nh:property[@name='connection.driver_class']", ns).InnerText = hibernateSettings.DriverClass;
            // Writes back to the same path it loaded from, replacing the file.
            doc.Save(nhibernateConfigurationFile);
        }
    }
}
