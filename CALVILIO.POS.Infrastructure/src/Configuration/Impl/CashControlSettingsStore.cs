/*
 * Parses an XML settings string into cash control settings held in memory until they are read
 * back. Initialize rejects the call when cashcontrol.settings.xml exists in the application
 * folder. It then builds a name/value map from the add elements under cash-control and requires a
 * type key. GetSettings must come after a successful Initialize.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class CashControlSettingsStore : ICashControlSettingsStore
    {
        /// <summary>
        /// Null until Initialize succeeds, which is what the precondition in GetSettings tests.
        /// </summary>
        private CashControlSettings settings;
        private readonly ISystemEnvironment environment;

        public CashControlSettingsStore(ISystemEnvironment environment)
        {
            this.environment = environment;
        }

        private CashControlSettings CreateCashControlSettings(XDocument doc)
        {
            var values = new Dictionary<string, string>();

            // Values come only from the value attribute, not from element text as in the card
            // processor store. Each add needs both name and value attributes, and a repeated name
            // makes Dictionary.Add throw.
            doc.Descendants("cash-control").Elements("add").ToList().ForEach(x => values.Add(x.Attribute("name").Value, x.Attribute("value").Value));
            if (!values.ContainsKey("type")) {
                throw new ArgumentException("No se encuentra el elemento type con el tipo de máquina de control de efectivo");

            }

            return new CashControlSettings(values);
        }

        public void Initialize(string xmlSettings)
        {
            if (File.Exists(Path.Combine(environment.ApplicationLocation, "cashcontrol.settings.xml"))) {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_CONFIGURE_CASH_CONTROL_WITH_SETTINGS_XML));
            }
            settings = CreateCashControlSettings(XDocument.Parse(xmlSettings));
        }

        public CashControlSettings GetSettings()
        {
            CALVILIO.Common.DBC.Check.Require(settings != null, "Hay que llamar a Initialize antes de poder obtener la configuración.");

            return settings;
        }
    }
}
