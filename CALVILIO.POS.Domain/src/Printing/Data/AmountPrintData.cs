/*
 * Adapts an accounting amount for printing. Net and Surcharge read and write through to the
 * wrapped amount, and the totals are read-only. Each of the ten tax slots is wrapped together with
 * its VAT code. Every read of a TaxN property or of NonZeroTaxes builds new wrapper objects, so
 * nothing is cached between reads. NonZeroTaxes keeps only the slots whose gross is not zero.
 */
using CALVILIO.POS.Common.Accounting;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class AmountPrintData
    {
        private readonly AbstractAmount amount;
        private readonly bool printVatCode;

        public AmountPrintData(AbstractAmount amount, bool printVatCode)
        {
            this.printVatCode = printVatCode;
            this.amount = amount;
        }

        /// <summary>
        /// The slot number is used as the VAT id passed to TaxAmountPrintData.GetVatCode; when
        /// printVatCode is false, every slot gets an empty code.
        /// </summary>
        private string GetVatCode(int vatId)
        {
            return printVatCode ? TaxAmountPrintData.GetVatCode(vatId) : "";
        }

        public decimal Surcharge {
            get => amount.Surcharge;
            // The setter writes straight into the wrapped amount object rather than into a value
            // held here.
            set => amount.Surcharge = value;
        }

        public decimal Net {
            get => amount.Net;
            set => amount.Net = value;
        }

        public decimal Gross => amount.Gross;

        public decimal Tax => amount.Tax;

        public decimal Total => amount.Total;

        public TaxAmountPrintData Tax1 => new TaxAmountPrintData(amount.Tax1, GetVatCode(1));

        public TaxAmountPrintData Tax2 => new TaxAmountPrintData(amount.Tax2, GetVatCode(2));

        public TaxAmountPrintData Tax3 => new TaxAmountPrintData(amount.Tax3, GetVatCode(3));

        public TaxAmountPrintData Tax4 => new TaxAmountPrintData(amount.Tax4, GetVatCode(4));

        public TaxAmountPrintData Tax5 => new TaxAmountPrintData(amount.Tax5, GetVatCode(5));

        public TaxAmountPrintData Tax6 => new TaxAmountPrintData(amount.Tax6, GetVatCode(6));

        public TaxAmountPrintData Tax7 => new TaxAmountPrintData(amount.Tax7, GetVatCode(7));

        public TaxAmountPrintData Tax8 => new TaxAmountPrintData(amount.Tax8, GetVatCode(8));

        public TaxAmountPrintData Tax9 => new TaxAmountPrintData(amount.Tax9, GetVatCode(9));

        public TaxAmountPrintData Tax10 => new TaxAmountPrintData(amount.Tax10, GetVatCode(10));

        /// <summary>
        /// The result is an array, so it keeps the Tax1..Tax10 order; for example, with only Tax2
        /// and Tax7 non-zero it has two entries, in that order.
        /// </summary>
        public IList<TaxAmountPrintData> NonZeroTaxes => AllTaxes.Where(tax => tax.Gross != decimal.Zero).ToArray();

        private IEnumerable<TaxAmountPrintData> AllTaxes => new[]
                                                            {
                                                                Tax1,
                                                                Tax2,
                                                                Tax3,
                                                                Tax4,
                                                                Tax5,
                                                                Tax6,
                                                                Tax7,
                                                                Tax8,
                                                                Tax9,
                                                                Tax10
                                                            };
    }
}
