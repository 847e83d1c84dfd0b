/*
 * Prints receipt blocks for UniversalPay card payments. The formatter accepts a set holding at
 * least one UniversalPay transaction and deserializes each payment's stored XML details. It then
 * appends one localized block per payment into a single string, so every returned array has
 * exactly one element.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay;

using global::System.Linq;
using global::System.Text;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Infrastructure.System;

public class UniversalPayCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
{
    public bool CanFormat(DocumentPayment[] cardPayments)
    {
        // Any, not All: a mixed set qualifies as long as it holds one UniversalPay transaction.
        return cardPayments.Any(x => x.CardTransaction != CardTransaction.Null && x.CardTransaction.TransactionType == CardTransactionType.UniversalPay);
    }

    public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
    {
        // Empty input, like input holding only null transactions below, yields one empty string
        // rather than an empty array.
        if (cardPayments.Length == 0)
        {
            return new[] { "" };
        }

        // This filters out null transactions only, not other types, so each remaining payment's
        // XML is read as UniversalPay data. The factory passes only payments accepted one by one.
        var payments = cardPayments.Where(p => p.CardTransaction != CardTransaction.Null).ToArray();
        if (!payments.Any())
        {
            return new[] { "" };
        }

        var datas = payments.Select(p => XmlSerializer<UniversalPayTransactionData>.Deserialize(p.CardTransaction.XmlDetails)).ToArray();

        var builder = new StringBuilder();
        // AppendLine after each block, which already ends in a blank line, separates consecutive
        // payments.
        datas.ToList().ForEach(data => builder.AppendLine(this.CreateFor(data, template)));

        return new[] { builder.ToString() };
    }

    /// <summary>
    /// The block has a bold title (refund or sale, upper-cased), then merchant and device, then
    /// card number, holder and expiry. It continues with the bold amount, the bank, merchant and
    /// payment operations, and the date.
    /// </summary>
    private string CreateFor(UniversalPayTransactionData data, PrintTemplate template)
    {
        var builder = new StringBuilder();

        builder
            .AppendLine($"<b>{(data.Type == UniversalPayTransactionType.Refund ? Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_REFUND) : Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SALE)) }</b>".ToUpper())
            .AppendLine();

        builder
            .AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SHOP, data.MerchantIdentifier))
            .AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DEVICE, "UniversalPay"))
            .AppendLine();

        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_NUMBER, data.Params.CardNumber));
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_OWNER, data.Params.CardHolder));
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_EXPIRATION, data.Params.ExpirationDate))
            .AppendLine();

        // PaymentAmount is text in hundredths: "1250" converts to 1250 and divided by 100 prints
        // as 12.50. Convert.ToDecimal uses the current culture and throws FormatException on an
        // empty amount.
        builder.AppendLine($"<b>{Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_AMOUNT, Currency.ToCurrencyAndSymbolString(global::System.Convert.ToDecimal(data.PaymentAmount) / 100))}</b>").AppendLine();
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_BANK_OP, data.Params.BankOperation));
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_MERCHANT_OP, data.MerchantOperation));
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_PAYMENT_OP, data.PaymentOperation));
        builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DATE, data.PaymentDate)).AppendLine();

        return builder.ToString();
    }
}
