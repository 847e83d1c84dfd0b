/*
 * Builds the printable receipt text for online card payments: each payment with an attached
 * transaction has its XML details deserialized into AdyenEcommerceTransactionData and rendered as
 * localized lines. The lines cover the sale or refund heading, shop and device, masked card
 * number, holder, expiry, amount, the two references and the date. The filtering and joining steps
 * are the same as in the in-person formatter, so the output is always a one-element array.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Printing;
    using CALVILIO.POS.Domain.Printing.EscPos;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Infrastructure.System;
    using global::System;
    using global::System.Drawing;
    using global::System.Linq;
    using global::System.Text;

    public class AdyenEcommerceCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
    {
        public bool CanFormat(DocumentPayment[] cardPayments)
        {
            // Claims the payment set if any payment carries a transaction of the ecommerce type.
            return cardPayments.Any(x => x.CardTransaction != CardTransaction.Null && x.CardTransaction.TransactionType == Common.Ordering.CardTransactionType.AdyenEcommerce);
        }

        public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
        {
            if (cardPayments.Length == 0)
                return new[] { "" };

            // Payments are filtered only by having a transaction, so every such payment is
            // deserialized as AdyenEcommerceTransactionData.
            var withTransactionPayments = cardPayments.Where(p => p.CardTransaction != CardTransaction.Null).ToArray();
            if (!withTransactionPayments.Any())
                return new[] { "" };

            var data = withTransactionPayments.Select(p => XmlSerializer<AdyenEcommerceTransactionData>.Deserialize(p.CardTransaction.XmlDetails)).ToArray();

            var builder = new StringBuilder();
            data
                .ToList()
                .ForEach(data => builder.AppendLine(CreateFor(data, template)));

            return new[] { builder.ToString() };
        }

        private string CreateFor(AdyenEcommerceTransactionData data, PrintTemplate template)
        {
            var builder = new StringBuilder();
            // Any type other than Refund prints the sale heading.
            builder.AppendLine($"<b>{(data.Type == AdyenTransactionType.Refund ? Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_REFUND) : Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SALE))}</b>".ToUpper()).AppendLine();
            // The device line always shows the same fixed name instead of a value taken from the
            // transaction data.
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SHOP, data.MerchantAccountCode)).AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DEVICE, "Ágora Pay Ecommerce")).AppendLine();
            // Only the stored card summary is printed, after four asterisks, so the full card
            // number never appears on the receipt.
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_NUMBER, $"**** {data.CardSummary}"));
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_OWNER, data.CardHolderName));
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_EXPIRATION, data.ExpiryDate)).AppendLine();
            // Amount is held in hundredths and divided by 100 before formatting; for example 1250
            // prints as 12.50 in the configured currency. Convert.ToDecimal keeps the division
            // exact.
            builder.AppendLine($"<b>{Localize.Text(Res.Doc.ESCPOS_CARD_AMOUNT, Common.Currency.ToCurrencyAndSymbolString(Convert.ToDecimal(data.Amount) / 100))}</b>").AppendLine();
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_MERCHANT_OP, data.MerchantReference));
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_PAYMENT_OP, data.PspReference));
            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DATE, data.EventDate)).AppendLine();
            return builder.ToString();
        }
    }
}
