/*
 * Checks one listed invoice in two steps: first that the stored tax-plus-surcharge and net amounts
 * equal the amounts parsed from the invoice's XML text fields, then that a recomputed chained hash
 * equals the stored hash. It returns the localized message for the first check that fails, or an
 * empty string when both pass. Because the amount check runs first, an invoice failing both checks
 * reports only the inconsistent-data message.
 */
using System;
using System.Globalization;
using CALVILIO.POS.Bus.Verifactu.DTOs;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Verifactu.Impl;

namespace CALVILIO.POS.Server.Verifactu.Impl
{
    public class VerifactuChainChecker : IVerifactuChainChecker
    {
        /// <summary>
        /// An empty string, not null, is the result for a consistent invoice, so callers test for
        /// emptiness to detect success.
        /// </summary>
        public string GetChainStatus(VerifactuInvoiceInListDTO invoice)
        {
            if (!XmlAmountsAreConsistent(invoice))
            {
                return Localize.Text(Res.Msg.MSG_VERIFACTU_CHAIN_INCONSISTENT_XML_DATA);
            }

            if (!HashIsValid(invoice))
            {
                return Localize.Text(Res.Msg.MSG_VERIFACTU_CHAIN_INVALID_HASH);
            }

            return string.Empty;
        }

        private static bool HashIsValid(VerifactuInvoiceInListDTO invoice)
        {
            // String == is an ordinal, case-sensitive comparison, so the stored hash must match
            // the recomputed text exactly, letter case included.
            return Sha256Hash(invoice) == invoice.Hash;
        }

        private static bool XmlAmountsAreConsistent(VerifactuInvoiceInListDTO invoice)
        {
            
            // Example: TaxAmount 21.00 plus SurchargeAmount 5.20 gives 26.20, which equals
            // XmlTaxAndSurchargeAmount "26.2" because decimal equality ignores trailing zeros;
            // invariant culture means the XML text is read with a period as decimal separator, and
            // text that does not parse throws FormatException.
            var taxesAndSurcharges = invoice.TaxAmount + invoice.SurchargeAmount ==
                                 Convert.ToDecimal(invoice.XmlTaxAndSurchargeAmount, CultureInfo.InvariantCulture);
            
            var netAmount = invoice.NetAmount == Convert.ToDecimal(invoice.XmlNetAmount, CultureInfo.InvariantCulture);

            return taxesAndSurcharges && netAmount;
        }

        /// <summary>
        /// The hash input takes both amounts from the XML text fields rather than TaxAmount,
        /// SurchargeAmount or NetAmount, together with the previous invoice's hash, so each hash
        /// depends on its predecessor.
        /// </summary>
        public static string Sha256Hash(VerifactuInvoiceInListDTO invoice)
        {
            return VerifactuDataFactory.Sha256Hash(invoice.XmlCif, invoice.Type, invoice.Serie, invoice.Number,
                invoice.CreationDate, Convert.ToDecimal(invoice.XmlTaxAndSurchargeAmount, CultureInfo.InvariantCulture), Convert.ToDecimal(invoice.XmlNetAmount, CultureInfo.InvariantCulture),
                invoice.PreviousHash);
        }
    }
}
