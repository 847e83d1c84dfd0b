/*
 * Turns saved ClearOne card payments into receipt text for printing. CanFormat checks whether any
 * payment carries a ClearOne transaction. Format deserializes each stored transaction, decides
 * which copies to print, and calls CreateFor once per transaction per copy. CreateFor builds the
 * lines for one receipt. These are localized lines, verification notes, an optional DCC section
 * from BuildDCCData and, on the shop copy only, a signature box. Line width comes from the EscPos
 * template configuration or defaults to 42 columns.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ClearOneCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
    {
        public bool CanFormat(DocumentPayment[] cardPayments)
        {
            // True as soon as one payment holds a non-Null ClearOne transaction, and an empty
            // array gives false. Payments of other types in the same array don't stop formatting.
            return cardPayments.Any(x => 
                x.CardTransaction != CardTransaction.Null 
                && x.CardTransaction.TransactionType == Common.Ordering.CardTransactionType.ClearOne);
        }

        public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
        {
            // An empty input still yields one empty copy, so callers always receive an array with
            // at least one element.
            if (cardPayments.Length == 0)
            {
                return new[] { "" };
            }

            // Payments without a stored transaction are dropped before deserializing. If none
            // remain, the same single empty copy is returned.
            var savedPayments = cardPayments.Where(p => p.CardTransaction != CardTransaction.Null).ToArray();

            if (!savedPayments.Any())
            {
                return new[] { "" };
            }

            // Every remaining transaction is deserialized as ClearOne data whatever its
            // TransactionType, so its XmlDetails must match ClearOneTransactionData.
            ClearOneTransactionData[] transactionDatas = savedPayments
                .Select(p => XmlSerializer<ClearOneTransactionData>.Deserialize(p.CardTransaction.XmlDetails))
                .ToArray();

            // The customer copy is always first, and the length of copyNames sets how many strings
            // Format returns.
            List<string> copyNames = new List<string>
            {
                Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_CUSTOMER)
            };

            // One transaction with Cvm 4 is enough to add a shop copy, and that copy repeats every
            // transaction. Example: payments with Cvm 1 and 4 give two strings, each holding both
            // receipts.
            if (transactionDatas.Any(x => x.Cvm == "4"))
            {
                copyNames.Add(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_SHOP));
            }

            // Each copy becomes one string that joins all receipts in payment order, each followed
            // by a line break from AppendLine.
            return copyNames.Select(copy =>
            {
                StringBuilder builder = new StringBuilder();
                transactionDatas.ToList().ForEach(data =>
                {
                    builder.AppendLine(CreateFor(data, copy, template));
                });

                return builder.ToString();
            })
            .ToArray();

        }

        /// <summary>
        /// Builds the text for one transaction on one copy. The copy name is printed at the bottom
        /// and also decides whether the signature box is added.
        /// </summary>
        private string CreateFor(ClearOneTransactionData data, string copyName, PrintTemplate template)
        {
            // Non-EscPos templates fall back to 42 columns, which sets both the AlignMiddle width
            // and the signature box size.
            int numberOfColumns = template.Is<EscPosTemplate>() ? 
                template.As<EscPosTemplate>().Configuration.NumberOfColumns : 42;
            StringBuilder paymentBuilder = new StringBuilder();

            // Commas become dots before parsing with the invariant culture, so "12,50" gives 12.50
            // and "-3,00" gives -3.00. Text that still isn't a number makes decimal.Parse throw.
            decimal amount = decimal.Parse(data.Importe.Replace(',', '.'), CultureInfo.InvariantCulture);
            string amountAsString = Currency.ToCurrencyNoSymbolString(amount);

            // Zero and positive amounts print the sale label, and negative ones print the refund
            // label. The currency code comes from the machine's current region, not from the
            // transaction's Moneda.
            paymentBuilder
                .Append(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_OP2))
                .AppendLine(Localize.Text(template.LanguageCode, amount >= decimal.Zero ? Res.Doc.ESCPOS_CARD_OP_SALE : Res.Doc.ESCPOS_CARD_OP_REFUND))
                .AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_NUM_OP_CO, data.NumOpCO, RegionInfo.CurrentRegion.ISOCurrencySymbol, amountAsString))
                .AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_NUMBER, data.Tarjeta));
            ;

            // Titular, Aid, Lbl and Arc are optional. Each of their lines is printed only when its
            // value is neither null nor empty.
            if (!string.IsNullOrEmpty(data.Titular))
            {
                paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_OWNER, data.Titular));
            }

            if (!string.IsNullOrEmpty(data.Aid))
            {
                paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_AID, data.Aid));
            }

            if (!string.IsNullOrEmpty(data.Lbl))
            {
                paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_LBL, data.Lbl));
            }

            if (!string.IsNullOrEmpty(data.Arc))
            {
                paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_ARC, data.Arc));
            }

            // Unlike the lines above, these three calls pass no template language code.
            paymentBuilder.AppendLine(Localize.Text(Res.Doc.ESCPOS_CARD_BANK, data.TxtBanco))
                .AppendLine(Localize.Text(Res.Doc.ESCPOS_CARD_SHOP_AND_DEVICE, data.Comercio, data.Terminal))
                .AppendLine(Localize.Text(Res.Doc.ESCPOS_CARD_NUM_OP, data.NumOpBco, data.CodAut))
            ;

            // When PagoEnMesa is true, neither the image nor any Cvm note below is printed.
            if (!data.PagoEnMesa)
            {
                // TipoLectura 4 or 5 appends an embedded PNG image line, and other values print no
                // image.
                if (data.TipoLectura.IsIn("4", "5"))
                {
                    paymentBuilder.AppendLine(@"<img src=""data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAgAAAACACAYAAAB9V9ELAAAABGdBTUEAALGPC/xhBQAAAAlwSFlzAAAOwgAADsIBFShKgAAAABl0RVh0U29mdHdhcmUAcGFpbnQubmV0IDQuMC4yMfEgaZUAAAnKSURBVHhe7d39ixRHGgBg//8/JYRAREICBokeQsAoEkwgIMEDbxWW3ezMrvHufshNxS6vtqf6a6a7p3vreeBFnX67qmagfN/56rn3FwBQHA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwArcu/evaPi+vr6QzUUUDgNACxQrnhPHVdXV9fV9EABNACwALmC3BaH2mw217nxmgK4u+xwOJFcwU1jzmfkufnrsd1ub6p04A7QAMCMcoU1xtLk1hgDWD87GSaWK6Ax1iK39hjAOtm9MJHwkvldLJi5+xQCWBe7FiZQQoFs+kAhsA52K4yo1IJY6v2GNbNLYQQK4CceA1gPOxSOpOjt85jA8tmZcCBFrl39MwLh39UhYAH8rwUHSAubS+i2Sx+rEMAy2I0w0BqLWbrm8/PzTXXzbNL5QwCnZyfCAGssYj///PNVuu5Trn0JawA+sQuhh7Rwra14PX78eO/7+g8fPjzZdf3TdQCnYwdCh7RgrbVo1e/Dqe/HUtYBJbP7oEVaqNZcrOr3I8SjR49O+uHFdC3A/Ow8aLH0IvX8+fPP7++H9/qrm/dcXV0t8ncJlrQWKI1dBw2WXpxyRb1NPTfETz/9NPgbAen5Yxh7PKAfOw4y1lCULi8vt+k6u9b7+vXrvW8DtOXn5M6vx83NzZ9Vem/xXGA+dhzUpMVs6dK1xgg/Q1wd3pPL71uwY35OOl5TdOmbB4zDboOaNRWiZ8+ebeJ602iS+0pgW35qSG6UzpGLVNPtwDTsNEgspQiFZ/FxHa9evWr8cF+QrjlGm6H50ZDcLk1zjzkH0M5Og8RSClBcR4y3b982NgHffPPNn/X8H374ofErfvXcEH30zeurae4hawIOZ5dBJRaeQz7ENra4ljTaDMnP5f76669/VIezYt6YmsaMt489H3CbHQaVJRWdtAjGaHsVIJd/eXmZfRUgNDi5/DZ9coZqGjPePvZ8wG12GOwsreiEZ+TpmrrWFpqDIflDcoOunHScEG3fRIjq53QFMC67CnbmLDJff/31xzjf0Gf1bYbkD8kN2o7Xx0nj6uoq+ypE+iHHLul4wHjsKIo3Z4E5Ozvb+9pek9zP+H733XcfqsN76rkhmuRyz8/Pt9XhPeF4Tjw3Jx7LHW87r0nbeMBwdhLFm7OovHjxYq+o379//2N1eE89N0STL7744n099+LiIlvU3717t9eIhPOrw7fE4zlNt6fi+SGur6//bmDivw9xzLnA/9lFFG/ughLnS6PJkNzwcvuQ/L65Xcf6iuOkcYj0NxCAw9lBFG/uYpK7Gt+DBw+yXz188+bN3isGv/zyyyifG+ib23VsiPAKQBxv6LmpY88Hdvuo+hOKNEYxOkQ6b9f8p85tuj1oO69NPO/Q84NjzgV2e6j6E4q0KyD/OEURicUrje12m/2AXy63yRS5TbdHbed2ieceez4wnJ1D0XbF45+nKCDhE/exeMV48ODBv6rDt9TzQjQZO7fp9rq+eU3i+SHiBwX7OHZeKJmdQ9F2xePiVAUkFq80cvrmBWPnNt2eE3M3m03j7xB0iWP0nTMYmg98YtdQtF3h+PuiPKcQC1caOX3zgilyu46nhuS2GTrOGHNCaewYirYrGv85VeGIRSuNnL55wZy5Merajg0x5Ot+Y8wHpbFjKNquaHgLoEduXe7cpjjWzc3Nv6u/thprPiiF3ULRdgVjMR8C/PLLL99Vh2+p54VoMlVuH7nxYsxl7vlgzewUirYrFk9PUTBioUqj6cNzudwmU+UOkRs3xtTmmgfuAjuFos1ZnFLpvF3zLyF3iNxYY8/RZq55YO3sEoo3d8F48uRJ72v2v379eu9SwE1vFQT13BBNhuQO0TbOmPO0mWseWDM7hOLNXSzifGk0/RRvLvfy8jL7VkHux4Du37+fvbhQUM8NMYauscacq8kcc8Da2SEUb85i8erVq71n9G1zD8n96quvzuq5u2bh6J8DHiods0nX8THMMQesmd1B8WKhmKNY5F7S3263N9XhW37//ffJmoVc7vv37zfV4aOl4zbpk3OsMPbNzU32lxahdNP/jwcrMHUhSu2eaf83zvfy5ctBP+0bXuavDu/J5TcZknuMrrFPPT+UzM6AnaUViouLi73rBLSt7+3bt5O9WnCMvnN0HT/GlGPDmtkVUFlSoYhrSePNmzeDXi04Pz9vfEk/lz+FIfN0HT/GVOPCmtkVUJmyAA0V15JGmyH5z5492/sA4G+//fZHdXg0cewovbZ/envUduxYU40La2ZHQGW73X5YSqGI64hxdnbW+Gz++++/v1VYQzx69GiUzwoco2nsdN6mmMKUY8Ma2Q2QmLoI9fXjjz9+fpYe/l7dnJWuOUabofmHahs7fPMhnT8XYwvfBphiXFgruwFqpipAU3j8+HHvqwoGuesQdDUYh0rnGOKQc/qacmxYGzsBamKRWEOhSNcao+lKgUEuf0qHzHPIOUNMOTasiV0AGVMXoTFsNpuP6Tq71nt2djboq4JjGjLfkNxDTDk2rIldAA2mLkRjSNfYtc56bohwtcHq8Czq86fqx0JMdRW/OD6UzA6AFksvFA8fPvz8Ybq2l/7TbzikcSq5tcSI6v8GxmV3QYe7UIjifUjj6dOnk3z4r6/6enLajgHHsbOgQ1qk1lqM6vfh1Pej7zr65gHD2VXQQ1qI1laM0msKxPj2228/VIdnl66jj6H5QD92FPR0fX196330tchd+vdUDl3DWh97WDI7CQZaYyFK19z2o0JTStdwqHSMEG0/jwy00wDAAdIiRLv0sRrr8dpsNp+vgAgcxu6BA6VFTSHKSx+f8GuA1c3AAvhfC46UFrnwXnV1c9HSxyQEsDx2JoxAwfuk/jh4jx6WSwMAI6oXwFLU73dJ9x3Wyi6FCZRSDOv38y7fV7hr7FaY0F0tkHf1fkFJ7FqYQa5ghliL3NpjAOtk98KMcgU0xtLk1hjDtx1g/TQAcCK5wprG3J+gz62hHsDdYUfDQuQKblMcIzdeU3imD3eXBgAWKleQpw7f24dyaABghXLFe2gAZfO/AAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAMX566//AfQnDNRtvu0TAAAAAElFTkSuQmCC""/>");
                }
                // Cvm 1, 2 and 3 each add one note passed through AlignMiddle. Any other Cvm, 4
                // included, adds nothing here.
                if (data.Cvm == "1")
                {
                    paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_WITH_PIN_NOT_SIGNATURE).AlignMiddle(numberOfColumns));
                }

                if (data.Cvm == "2")
                {
                    paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_CONTACTLESS_NOT_SIGNATURE).AlignMiddle(numberOfColumns));
                }

                if (data.Cvm == "3")
                {
                    paymentBuilder.AppendLine(Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_SIGNATURE_CAPTURED_ON_PINPAD).AlignMiddle(numberOfColumns));
                }
            }

            // ToUpper makes the EUR comparison ignore case, so eur and EUR both skip the DCC
            // section. Any other code sends DCCData to BuildDCCData.
            if (data.Moneda.ToUpper() != "EUR")
            {
                BuildDCCData(data.DCCData, data.Lbl, numberOfColumns, paymentBuilder);
            }

            // The shop copy is recognized by matching the same localized text Format put in
            // copyNames, so both must use the template language code. With 42 columns, each border
            // is a plus, 40 dashes and a plus around four blank rows.
            if (data.Cvm == "4" && Localize.Text(template.LanguageCode, Res.Doc.ESCPOS_CARD_COPY_FOR_SHOP) == copyName)
            {
                paymentBuilder.AppendLine("<b>" + Localize.Text(Res.Doc.ESCPOS_CARD_CUSTOMER_SIGNATURE_SIGNATURE)
                    .ToUpper().AlignMiddle(numberOfColumns) + "</b>")
                    .AppendLine("+" + new string('-', numberOfColumns - 2) + "+")
                    .AppendLine("|" + new string(' ', numberOfColumns - 2) + "|")
                    .AppendLine("|" + new string(' ', numberOfColumns - 2) + "|")
                    .AppendLine("|" + new string(' ', numberOfColumns - 2) + "|")
                    .AppendLine("|" + new string(' ', numberOfColumns - 2) + "|")
                    .AppendLine("+" + new string('-', numberOfColumns - 2) + "+")
                ;
            }

            // A single-space line separates the body from the bold copy name, which is printed in
            // upper case.
            paymentBuilder.AppendLine(" ").AppendLine("<b>" + copyName.ToUpper().AlignMiddle(numberOfColumns) + "</b>");

            return paymentBuilder.ToString();
        }

        /// <summary>
        /// Appends the currency conversion section in fixed English text. A null or empty
        /// dccData.Importe leaves the builder untouched.
        /// </summary>
        private void BuildDCCData(DCCData dccData, string lbl, int numberOfColumns, StringBuilder builder)
        {
            if (string.IsNullOrEmpty(dccData.Importe))
            {
                return;
            }

            builder.AppendLine("TRANSACTION CURRENCY".AlignMiddle(numberOfColumns));
            // ImporteDCC is printed bold above Importe, and both are printed as given, without
            // parsing.
            builder.AppendLine($"<b>{dccData.ImporteDCC.AlignMiddle(numberOfColumns)}</b>");
            builder.AppendLine($"{dccData.Importe.AlignMiddle(numberOfColumns)}");

            builder.AppendLine();

            builder.AppendLine("Exchange Rate".AlignMiddle(numberOfColumns));
            builder.AppendLine(dccData.RatioConversion.AlignMiddle(numberOfColumns));

            // Only digits are inspected, so "0,00" has digits 0, 0, 0 and is skipped, while "1,50"
            // is printed. An empty Markup has no digits, so All returns true and the line is
            // skipped. Comision below follows the same rule.
            if (!dccData.Markup.Where(char.IsDigit).All(x => x == '0'))
            {
                builder.AppendLine($"Mark Up: {dccData.Markup}".AlignMiddle(numberOfColumns));
            }

            if (!dccData.Comision.Where(char.IsDigit).All(x => x == '0'))
            {
                builder.AppendLine($"Commission: {dccData.Comision}".AlignMiddle(numberOfColumns));
            }

            builder.AppendLine($"Whole sale Exchange reate supplied by".AlignMiddle(numberOfColumns));
            // This TxtBanco belongs to DCCData, not to the transaction's own TxtBanco printed
            // earlier.
            builder.AppendLine(dccData.TxtBanco.AlignMiddle(numberOfColumns));
            builder.AppendLine();
            builder.AppendLine($"Disclosure/Declaration".AlignMiddle(numberOfColumns));
            builder.AppendLine();

            // Lbl is matched case-insensitively on "visa". Every other label, empty included, gets
            // the MasterCard declaration.
            if (lbl.ToLower().Contains("visa"))
            {
                builder.AppendLine("I accept that I have been offered a choice of currencies " +
                    "for payment and that this choice is final. I accept the conversion rate and the final amount.");
            }
            else
            {
                builder.AppendLine("I have chosen not to use the MasterCard currency conversion process and agree " +
                    "that I will have no recourse against MasterCard concerning the currency conversion or its disclosure.");
            }
        }
    }
}
