/*
 * Immutable print row summarising one delivery note: the business date, creation time and amount
 * are turned into culture-formatted strings, while a comment row keeps only its text and returns
 * empty strings for the other three.
 */
using System;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class DeliveryNoteSummaryLinePrintData
    {
        private readonly DateTime businessDate;
        private readonly string text;
        private readonly DateTime creationDate;
        private readonly decimal totalAmount;
        private readonly bool isComment;

        public DeliveryNoteSummaryLinePrintData(DateTime businessDate, string text, DateTime creationDate, decimal totalAmount, bool isComment = false)
        {
            this.businessDate = businessDate;
            this.text = text;
            this.creationDate = creationDate;
            this.totalAmount = totalAmount;
            this.isComment = isComment;
        }

        public string BusinessDate => !isComment ? businessDate.ToString("d") : "";

        public string CreationDate => !isComment ? creationDate.ToString("g") : "";

        public string Text => text;

        /// <summary>
        /// "C2" formats as currency with two decimals in the current culture, so 12.5 prints as
        /// 12.50 with the culture's currency symbol.
        /// </summary>
        public string TotalAmount => !isComment ? totalAmount.ToString("C2") : "";
    }
}
