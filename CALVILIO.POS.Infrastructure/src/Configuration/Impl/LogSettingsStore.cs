/*
 * Reads and writes log levels in a log4net XML configuration: the root level and the levels of the
 * IntegrationServiceLog and InterceptorLog loggers. Load and Save each reload the file. Save
 * changes only the value attributes of those three level elements and saves the document back.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System;
using System.IO;
using System.Xml.Linq;
using System;
using System.Linq;
namespace CALVILIO.POS.Infrastructure.Configuration.Impl{
    public class LogSettingsStore : IObjectPersister<LogSettings>
    {
        readonly string log4NetConfigurationFile;

        static string DefaultLog4NetConfigurationFile
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config");
            }
        }

        public LogSettingsStore() : this(DefaultLog4NetConfigurationFile) { }

        public LogSettingsStore(string log4NetConfigurationFile)
        {
            this.log4NetConfigurationFile = log4NetConfigurationFile;
        }

        public string FileName
        {
            get
            {
                return log4NetConfigurationFile;
            }
        }

        public LogSettings Load()
        {
            var doc = XDocument.Load(FileName);
            return new LogSettings
            {
                RootLevel = GetLevel(GetRootNode(doc)),
                IntegrationServicesLevel = GetLevel(GetLoggerNode(doc, "IntegrationServiceLog")),
                InterceptorLevel = GetLevel(GetLoggerNode(doc, "InterceptorLog")),
            };
        }

        /// <summary>
        /// Any missing piece, from the logger node down to the value attribute, falls back to INFO,
        /// so Load still works on files that lack these loggers.
        /// </summary>
        static string GetLevel(XElement loggerNode)
        {
            return loggerNode?.Element("level")?.Attribute("value")?.Value ?? "INFO";
        }

        /// <summary>
        /// Returns the level it assigned; both callers ignore the return value.
        /// </summary>
        static string SetLevel(XElement loggerNode, string level)
        {
            return loggerNode.Element("level").Attribute("value").Value = level;
        }

        /// <summary>
        /// Returns null when no logger has that name, and SingleOrDefault throws when two loggers
        /// share it. GetRootNode behaves the same way for root elements.
        /// </summary>
        static XElement GetLoggerNode(XDocument doc, string loggerName)
        {
            return doc.Descendants("logger").Where(x => x.Attribute("name")?.Value == loggerName).SingleOrDefault();
        }

        static XElement GetRootNode(XDocument doc)
        {
            return doc.Descendants("root").SingleOrDefault();
        }

        /// <summary>
        /// Unlike Load, Save has no defaults. The root node and both loggers must exist, and each
        /// must have a level element with a value attribute.
        /// </summary>
        public void Save(LogSettings settings)
        {
            var doc = XDocument.Load(FileName);
            SetLevel(GetRootNode(doc), settings.RootLevel);
            SetLevel(GetLoggerNode(doc, "IntegrationServiceLog"), settings.IntegrationServicesLevel);
            SetLevel(GetLoggerNode(doc, "InterceptorLog"), settings.InterceptorLevel);
            doc.Save(FileName);
        }
    }
}
