/*
 * Wraps a table payment card processor's settings: a raw key-value lookup plus maps from the
 * processor's terminal ids and payment method ids to local integer ids. The lookups return
 * Maybe<int>, which is empty when an id is unmapped. IsCardProcessorMethod compares a method name
 * reported by the pin pad with the configured name. The constructor keeps the given dictionaries
 * by reference, so later changes made by their owner show through.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;


namespace CALVILIO.POS.Infrastructure.Configuration
{
    /// <summary>
    ///     Configuración de pasarela de pagos (datafono)
    /// </summary>
    public class TablePaymentSettings
    {
        private readonly IDictionary<string, int> posMappings;
        private readonly string cardProcessorMethodName;
        private readonly IDictionary<string, int> additionalPaymentMethodMappigs;
        private readonly IDictionary<string, string> values;

        public TablePaymentSettings(
            IDictionary<string, string> values,
            IDictionary<string, int> posMappings,
            string cardProcessorMethodName,
            IDictionary<string, int> additionalPaymentMethodMappigs)
        {
            this.posMappings = posMappings;
            this.additionalPaymentMethodMappigs = additionalPaymentMethodMappigs;
            this.cardProcessorMethodName = cardProcessorMethodName;
            this.values = values;
        }

        /// <summary>
        /// Unlike the lookups below, the indexer does no missing-key check, so it behaves exactly
        /// as the wrapped dictionary does.
        /// </summary>
        public string this[string key] { get { return values[key]; } }

        public Maybe<int> GetPosId(string processorPosId)
        {
            if (!this.posMappings.ContainsKey(processorPosId))
            {
                return Maybe<int>.Empty;
            }

            // A mapped id is returned through the implicit conversion from int to Maybe<int>.
            return this.posMappings[processorPosId];
        }

        public Maybe<int> GetAdditionalPaymentMethodId(string processorPaymentMethodId)
        {
            if (!this.additionalPaymentMethodMappigs.ContainsKey(processorPaymentMethodId))
            {
                return Maybe<int>.Empty;
            }

            return this.additionalPaymentMethodMappigs[processorPaymentMethodId];
        }

        public bool IsCardProcessorMethod(string methodFromPinPad)
        {
            // An unset name raises InvalidOperationException instead of returning false, so a
            // missing setting surfaces on first use.
            if (string.IsNullOrEmpty(this.cardProcessorMethodName))
            {
                throw new InvalidOperationException(
                    "Debe indicar el nombre de la forma de pago del datáfono " +
                    "que se corresponde con la forma de pago configurada en Ágora para usar pasarela de pago.");
            }

            // The string == operator compares ordinally and is case-sensitive, so "Card" does not
            // match "CARD".
            return methodFromPinPad == this.cardProcessorMethodName;
        }
    }
}
