/*
 * Holds the table payment configuration parsed from the XML string passed to Initialize, which
 * must run before GetSettings. Initialize refuses to parse when a cardtablepayment.settings.xml
 * file exists in the application directory. Otherwise it builds a TablePaymentSettings from four
 * parts of the document: generic name/value pairs, POS id mappings, the card payment method name
 * and additional payment method mappings. The result is cached in a field and returned as is by
 * every GetSettings call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    /// <summary>
    ///     Implementación para TablePaymentSettingsStore
    /// </summary>
    public class TablePaymentSettingsStore : ITablePaymentSettingsStore
    {
        private readonly ISystemEnvironment environment;
        /// <summary>
        /// This stays null until Initialize succeeds, and each later successful call replaces it.
        /// </summary>
        private TablePaymentSettings settings;

        /// <summary>
        ///     Constructor para un objeto de la clase TablePaymentSettingsStore
        /// </summary>
        public TablePaymentSettingsStore(ISystemEnvironment environment)
        {
            this.environment = environment;
        }

        private TablePaymentSettings CreateTablePaymentSettings(XDocument doc)
        {
            var values = new Dictionary<String, String>();
            // Every add element under any table-payment element becomes one entry. A repeated name
            // makes Dictionary.Add throw ArgumentException, and a missing name or value attribute
            // throws NullReferenceException.
            doc.Descendants("table-payment").Elements("add").Each(x => values.Add(x.Attribute("name").Value, x.Attribute("value").Value));

            Dictionary<String, Int32> posMappings = GetPosMappings(doc);
            String cardProcessorMethodName = GetCardProcessorMethodName(doc);
            Dictionary<String, Int32> additionalPaymentMethodMappings = GetAdditionalPaymentMethodMappings(doc);

            return new TablePaymentSettings(values, posMappings, cardProcessorMethodName, additionalPaymentMethodMappings);
        }

        private static String GetCardProcessorMethodName(XDocument doc)
        {
            // SingleOrDefault throws if there is more than one card-payment-method element. With
            // none, the method returns an empty string.
            XElement cardMethodNode = doc.Descendants("payment-method-mappings").Elements("card-payment-method").SingleOrDefault();
            if (cardMethodNode != null)
            {
                return cardMethodNode.Attribute("processorPaymentMethodName").Value;
            }
            return String.Empty;
        }

        private static Dictionary<String, Int32> GetPosMappings(XDocument doc)
        {
            // Keys are processor POS ids and values are the parsed agoraPosId. For example,
            // processorPosId="T1" agoraPosId="3" gives "T1" → 3. A non-integer id throws
            // FormatException, and a repeated processorPosId throws ArgumentException.
            return doc.Descendants("pos-mappings").Elements("pos").ToDictionary(pos => pos.Attribute("processorPosId").Value, pos =>
                                                                                                                             Int32.Parse(
                                                                                                                                 pos.Attribute(
                                                                                                                                     "agoraPosId")
                                                                                                                                    .Value));
        }

        private Dictionary<String, Int32> GetAdditionalPaymentMethodMappings(XDocument doc)
        {
            // This has the same shape as GetPosMappings, keyed by processor payment method name
            // with the parsed agoraPaymentMethodId as the value.
            return doc.Descendants("payment-method-mappings").Elements("additional-payment-method").ToDictionary(pos => pos.Attribute("processorPaymentMethodName").Value, pos =>
                                                                                                                             Int32.Parse(
                                                                                                                                 pos.Attribute(
                                                                                                                                     "agoraPaymentMethodId")
                                                                                                                                    .Value));
        }

        /// <summary>
        ///     Inicializa los parámetros de configuración
        /// </summary>
        /// <param name="xmlSettings">Parámetros en formato XML</param>
        public void Initialize(String xmlSettings)
        {
            // Al colocar una nuevo archivo cardtablepayment.settings.xml, se le da mayor prioridad
            if (File.Exists(Path.Combine(environment.ApplicationLocation, "cardtablepayment.settings.xml")))
            {
                // This is thrown before any parsing, so earlier settings are kept.
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_CONFIGURE_CARD_PROCESSOR_TABLE_PAYMENT_WITH_SETTINGS_XML));
            }
            // Malformed XML makes XDocument.Parse throw, which also leaves the previous settings
            // in place.
            settings = CreateTablePaymentSettings(XDocument.Parse(xmlSettings));
        }

        /// <summary>
        ///     Método que obtiene los datos de configuración de pago en mesa
        /// </summary>
        /// <returns>Retorna los datos de configuración de pago en mesa</returns>
        public TablePaymentSettings GetSettings()
        {
            // Precondition: Initialize must have completed successfully at least once.
            Check.Require(settings != null, "Hay que llamar a Initialize antes de poder obtener la configuración.");
            return settings;
        }
    }
}
