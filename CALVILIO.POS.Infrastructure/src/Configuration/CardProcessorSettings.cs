/*
 * Wraps a dictionary of card processor settings, exposing its required "type" entry as Type and
 * passing other lookups straight to the dictionary.
 */
using System.Collections.Generic;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class CardProcessorSettings
    {
        private readonly IDictionary<string, string> values;

        /// <summary>
        /// Stores the caller's dictionary itself, not a copy, so later changes to it show through
        /// here; a dictionary without a "type" key fails Check.Require.
        /// </summary>
        public CardProcessorSettings(IDictionary<string, string> values)
        {
            Check.Require(values.ContainsKey("type"), "Debe contener el tipo de procesador de pago");

            this.values = values;
        }

        public string Type
        {
            get { return values["type"]; }
        }

        public bool ContainsKey(string key)
        {
            return values.ContainsKey(key);
        }

        public string this[string key]
        {
            get { return values[key]; }
        }

        public bool TryGetValue(string key, out string value)
        {
            return values.TryGetValue(key, out value);
        }
    }
}
