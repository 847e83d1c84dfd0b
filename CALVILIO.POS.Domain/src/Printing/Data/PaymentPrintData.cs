/*
 * Holds one printable payment line: description, amount, tip and extra text lines, built directly
 * or from a document payment.
 */
using System;
using System.Linq;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class PaymentPrintData
    {
        public PaymentPrintData(string description, decimal amount, decimal tipAmount = 0, string[]? extraInformation = null)
        {
            Description = description;
            Amount = amount;
            TipAmount = tipAmount;
            ExtraInformation = extraInformation ?? Array.Empty<string>();
        }

        public static PaymentPrintData From(DocumentPayment payment)
        {
            // Splitting on both \r and \n yields empty entries between CRLF pairs; these and blank
            // lines are removed.
            var extraInfo = payment.ExtraInformation.Split(new char[] { '\r', '\n' }).Where(x => !string.IsNullOrEmpty(x)).ToArray();

            return new PaymentPrintData(payment.Method.Name, payment.PaidAmount,payment.TipAmount, extraInfo);
        }

        public decimal Amount { get; private set; }
        public string Description { get; private set; }
        
        public decimal TipAmount { get; private set; }

        public string[] ExtraInformation { get; private set; }
    }
}
