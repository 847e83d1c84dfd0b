/*
 * Turns the Redsys payments of a document into receipt text for a print template. Format
 * deserializes each payment's stored XML into an OperationResult. It then builds one string per
 * copy: a customer copy always, plus a shop copy when any operation needs a signature. Each string
 * stacks the receipts of every payment in order. CreateFor lays out a single receipt, and
 * BuildLiterals adds its currency-conversion block. The shop-only parts are chosen by comparing
 * the copy name with the localized shop label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    public class RedsysCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
    {
        /// <summary>
        /// Returns true when at least one payment carries a real transaction of type Redsys. An
        /// empty array gives false.
        /// </summary>
        public bool CanFormat(DocumentPayment[] cardPayments)
        {
            return cardPayments.Any(x => x.CardTransaction != CardTransaction.Null && x.CardTransaction.TransactionType == CardTransactionType.Redsys);
        }

        public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
        {
            // With no payments, this returns one empty string rather than an empty array.
            if (cardPayments.Length == 0)
                return [""];

            // Only the Null transaction is filtered out here, so every remaining payment is
            // deserialized as Redsys data whatever its type.
            var cardTxDocumentPayments = cardPayments.Where(p => p.CardTransaction != CardTransaction.Null).ToArray();

            if (!cardTxDocumentPayments.Any())
                return [""];

            // Each XmlDetails string must deserialize to RedsysCardTransactionData; the receipt
            // text comes from its Result.
            var transactionDatas = cardTxDocumentPayments.Select(p => XmlSerializer<RedsysCardTransactionData>.Deserialize(p.CardTransaction.XmlDetails)).ToArray();

            var names = new List<string>() { Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_CUSTOMER) };

            // One qualifying operation is enough to add the shop copy. For example, with one PIN
            // payment and one signed payment, two strings are returned and each holds both
            // receipts.
            var printShopCopy = transactionDatas.Any(x => PrintCopy(x.Result));
            if (printShopCopy)
                names.Add(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_SHOP));

            // The result array follows the order of names: the customer copy at index 0, then the
            // shop copy if present.
            return names.Select(copy => 
                {
                    var builder = new StringBuilder();
                    transactionDatas.Each(data => builder.AppendLine(CreateFor(data.Result, copy, template)));
                    return builder.ToString();
                })
                .ToArray();
        }

        /// <summary>
        /// This is true only when the operation was neither PIN-authenticated nor marked
        /// customer-copy-only, so a signature is needed.
        /// </summary>
        private bool PrintCopy(OperationResult result)
        {
            return !result.IsPinAuthenticated && !result.OnlyCustomerCopy;
        }

        private string CreateFor(OperationResult data, string copyName, PrintTemplate template)
        {
            // The width is taken from an ESC/POS template and is 42 columns for any other
            // template. It drives the alignment and the signature box.
            var numberOfColumns = template.Is<EscPosTemplate>() ? template.As<EscPosTemplate>().Configuration.NumberOfColumns : 42;

            var builder = new StringBuilder();

            builder.AppendLine("<b>{0}</b>".F(copyName.AlignMiddle(numberOfColumns))).AppendLine();

            // Contactless operations get an inline image tag with embedded image data, placed
            // under the copy name.
            if (data.IsContactless)
            {
                builder.AppendLine("<img src=\"data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAgAAAACACAYAAAB9V9ELAAAABGdBTUEAALGPC/xhBQAAAAlwSFlzAAAOwgAADsIBFShKgAAAABl0RVh0U29mdHdhcmUAcGFpbnQubmV0IDQuMC4yMfEgaZUAAAnKSURBVHhe7d39ixRHGgBg//8/JYRAREICBokeQsAoEkwgIMEDbxWW3ezMrvHufshNxS6vtqf6a6a7p3vreeBFnX67qmagfN/56rn3FwBQHA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwArcu/evaPi+vr6QzUUUDgNACxQrnhPHVdXV9fV9EABNACwALmC3BaH2mw217nxmgK4u+xwOJFcwU1jzmfkufnrsd1ub6p04A7QAMCMcoU1xtLk1hgDWD87GSaWK6Ax1iK39hjAOtm9MJHwkvldLJi5+xQCWBe7FiZQQoFs+kAhsA52K4yo1IJY6v2GNbNLYQQK4CceA1gPOxSOpOjt85jA8tmZcCBFrl39MwLh39UhYAH8rwUHSAubS+i2Sx+rEMAy2I0w0BqLWbrm8/PzTXXzbNL5QwCnZyfCAGssYj///PNVuu5Trn0JawA+sQuhh7Rwra14PX78eO/7+g8fPjzZdf3TdQCnYwdCh7RgrbVo1e/Dqe/HUtYBJbP7oEVaqNZcrOr3I8SjR49O+uHFdC3A/Ow8aLH0IvX8+fPP7++H9/qrm/dcXV0t8ncJlrQWKI1dBw2WXpxyRb1NPTfETz/9NPgbAen5Yxh7PKAfOw4y1lCULi8vt+k6u9b7+vXrvW8DtOXn5M6vx83NzZ9Vem/xXGA+dhzUpMVs6dK1xgg/Q1wd3pPL71uwY35OOl5TdOmbB4zDboOaNRWiZ8+ebeJ602iS+0pgW35qSG6UzpGLVNPtwDTsNEgspQiFZ/FxHa9evWr8cF+QrjlGm6H50ZDcLk1zjzkH0M5Og8RSClBcR4y3b982NgHffPPNn/X8H374ofErfvXcEH30zeurae4hawIOZ5dBJRaeQz7ENra4ljTaDMnP5f76669/VIezYt6YmsaMt489H3CbHQaVJRWdtAjGaHsVIJd/eXmZfRUgNDi5/DZ9coZqGjPePvZ8wG12GOwsreiEZ+TpmrrWFpqDIflDcoOunHScEG3fRIjq53QFMC67CnbmLDJff/31xzjf0Gf1bYbkD8kN2o7Xx0nj6uoq+ypE+iHHLul4wHjsKIo3Z4E5Ozvb+9pek9zP+H733XcfqsN76rkhmuRyz8/Pt9XhPeF4Tjw3Jx7LHW87r0nbeMBwdhLFm7OovHjxYq+o379//2N1eE89N0STL7744n099+LiIlvU3717t9eIhPOrw7fE4zlNt6fi+SGur6//bmDivw9xzLnA/9lFFG/ughLnS6PJkNzwcvuQ/L65Xcf6iuOkcYj0NxCAw9lBFG/uYpK7Gt+DBw+yXz188+bN3isGv/zyyyifG+ib23VsiPAKQBxv6LmpY88Hdvuo+hOKNEYxOkQ6b9f8p85tuj1oO69NPO/Q84NjzgV2e6j6E4q0KyD/OEURicUrje12m/2AXy63yRS5TbdHbed2ieceez4wnJ1D0XbF45+nKCDhE/exeMV48ODBv6rDt9TzQjQZO7fp9rq+eU3i+SHiBwX7OHZeKJmdQ9F2xePiVAUkFq80cvrmBWPnNt2eE3M3m03j7xB0iWP0nTMYmg98YtdQtF3h+PuiPKcQC1caOX3zgilyu46nhuS2GTrOGHNCaewYirYrGv85VeGIRSuNnL55wZy5Merajg0x5Ot+Y8wHpbFjKNquaHgLoEduXe7cpjjWzc3Nv6u/thprPiiF3ULRdgVjMR8C/PLLL99Vh2+p54VoMlVuH7nxYsxl7vlgzewUirYrFk9PUTBioUqj6cNzudwmU+UOkRs3xtTmmgfuAjuFos1ZnFLpvF3zLyF3iNxYY8/RZq55YO3sEoo3d8F48uRJ72v2v379eu9SwE1vFQT13BBNhuQO0TbOmPO0mWseWDM7hOLNXSzifGk0/RRvLrdrcR6io2nMWfUtIIsc11zQEQCO5vonQIu0UK21WNXvR4hVLc661+I+BDCMnUPxUoFaecH5ETv7ouhrp7+KyxcAcLpqURnKFp2bN2/+sxofE7EIrqLolbrW34r3vK+g5uJ98+bN36sxAACUTQMA0GgVjYAGASgHDQAAFEgDAABN/v3v5x84fH4X+xzyAAAAAElFTkSuQmCC\"/>");
            }

            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SHOP, data.Shop))
                .AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DEVICE, data.Device))
                .AppendLine();

            // The CreditCard field wins when it is non-empty; otherwise the customer receipt card
            // text is printed.
            var creditCard = string.IsNullOrEmpty(data.CreditCard) ? data.CustomerCreditCard : data.CreditCard;

            builder.AppendLine(creditCard.AlignMiddle(numberOfColumns));

            if (!string.IsNullOrEmpty(data.CreditCardOwner))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_OWNER, data.CreditCardOwner));

            if (!string.IsNullOrEmpty(data.Expiration))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_EXPIRATION, data.Expiration));

            builder.AppendLine();

            builder.AppendLine("<b>{0}</b>".F(data.OperationType == "DEVOLUCIÓN" 
                ? Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_REFUND)
                : Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SALE)));

            builder.AppendLine("<b>{0}</b>".F(Localize.Text(Res.Doc.ESCPOS_CARD_AMOUNT, data.Amount.ToCurrencyAndSymbolString())));

            // Trimming first means a whitespace-only code prints no line, and the same applies to
            // the checks below.
            if (!string.IsNullOrEmpty(data.ResponseCode.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_AUTH, data.ResponseCode));

            builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_DATE, data.Date));

            // The blank line is added only when an order line is printed.
            if (!string.IsNullOrEmpty(data.Order.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_ORDER, data.Order)).AppendLine();

            builder.AppendLine(data.AppLabel.AlignMiddle(numberOfColumns));

            if (!string.IsNullOrEmpty(data.AppId.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_APP_ID, data.AppId));

            if (!string.IsNullOrEmpty(data.Conttrans.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_TX_NUMBER, data.Conttrans));

            if (!string.IsNullOrEmpty(data.Resverification.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_TVR, data.Resverification));

            if (!string.IsNullOrEmpty(data.AutoResponseCode.Trim()))
                builder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_ARC, data.AutoResponseCode));

            // The DCC block comes after the EMV lines and before the free literal text.
            BuildLiterals(builder, data.Literals.DCCData, data.DCCAmount, numberOfColumns);

            if (!string.IsNullOrEmpty(data.Literals.Literal))
            {
                builder.AppendLine();
                builder.AppendLine(data.Literals.Literal);
            }           
            
            // The signature box goes only on the shop copy, and only for the receipts that need a
            // signature. With 42 columns, each border is "+", 40 dashes and "+", and four blank
            // rows sit between the borders. The width must be at least 2, or new String gets a
            // negative count.
            if (copyName == Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_SHOP) && PrintCopy(data))
            {
                builder.AppendLine()
                .AppendLine("<b>{0}</b>".F(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_CUSTOMER_SIGNATURE_SIGNATURE).ToUpper().AlignMiddle(numberOfColumns)))
                .AppendLine("+" + new String('-', numberOfColumns - 2) + "+")
                .AppendLine("|" + new String(' ', numberOfColumns - 2) + "|")
                .AppendLine("|" + new String(' ', numberOfColumns - 2) + "|")
                .AppendLine("|" + new String(' ', numberOfColumns - 2) + "|")
                .AppendLine("|" + new String(' ', numberOfColumns - 2) + "|")
                .AppendLine("+" + new String('-', numberOfColumns - 2) + "+");
            }

            builder.AppendLine();

            // The PIN text is printed on the shop copy whenever it is present. This does not
            // depend on PrintCopy.
            if (copyName == Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_SHOP) && !string.IsNullOrEmpty(data.Literals.PinAuthenticatedLiteral))
                builder.AppendLine(data.Literals.PinAuthenticatedLiteral);
            
            return builder.ToString();
        }

        private void BuildLiterals(StringBuilder builder, DCCData data, string dccAmount, int numberOfColumns)
        {
            // Every line is optional and is skipped when empty. The conversion amount line is in
            // bold, and the mark, markup, multi-line entity, exchange and multi-line exchange-info
            // lines each get a blank line before them.
            if (!string.IsNullOrEmpty(data.LinLitTrans))
                builder.AppendLine(data.LinLitTrans.AlignMiddle(numberOfColumns));

            if (!string.IsNullOrEmpty(data.LinLitDivisa))
                builder.AppendLine("<b>" + string.Format("{0} {1}", dccAmount, data.LinLitDivisa).AlignMiddle(numberOfColumns) + "</b>");

            if (!string.IsNullOrEmpty(data.LinMark))
            {
                builder.AppendLine();
                builder.AppendLine(data.LinMark.AlignMiddle(numberOfColumns));
            }

            if (!string.IsNullOrEmpty(data.LinMarkUp))
            {
                builder.AppendLine();
                builder.AppendLine(data.LinMarkUp.AlignMiddle(numberOfColumns));
            }

            if (!string.IsNullOrEmpty(data.LinLitComission))
                builder.AppendLine(data.LinLitComission.AlignMiddle(numberOfColumns));

            // RemoveEmptyEntries drops the empty pieces, so "A#N##N#B" gives two lines, A and B.
            // An empty value gives no lines and no leading blank line.
            var entityLits = data.LinLitEntity.Split(["#N#"], StringSplitOptions.RemoveEmptyEntries);
            if (entityLits.Any())
            {
                builder.AppendLine();
                entityLits.Each(x => builder.AppendLine(x.AlignMiddle(numberOfColumns)));
            }
            

            if (!string.IsNullOrEmpty(data.LinChange))
            {
                builder.AppendLine();
                builder.AppendLine(data.LinChange.AlignMiddle(numberOfColumns));
            }
                
            // This is split the same way as the entity lines, and its block is printed last.
            var exchangeInfoLits = data.LinLitInfCambio.Split(["#N#"], StringSplitOptions.RemoveEmptyEntries);
            if (exchangeInfoLits.Any())
            {
                builder.AppendLine();
                exchangeInfoLits.Each(x => builder.AppendLine(x.AlignMiddle(numberOfColumns)));
            }
        }
    }
}
