/*
 * Builds the printable card-receipt text for in-person card payments: each payment with an
 * attached transaction has its XML details deserialized into AdyenTransactionData, and each result
 * becomes a block of markup. A block has an optional fixed inline image for contactless payments,
 * then one "Label: Text" line per receipt item, then a centered heading and a base64 PNG when the
 * stored signature is large enough. The signature path draws the recorded strokes at their real
 * size, fits them into a 384×256 white canvas, reduces the result to one bit per pixel and
 * base64-encodes the PNG bytes.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Printing;
    using CALVILIO.POS.Domain.Printing.EscPos;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Infrastructure.System;
    using Infrastructure.Extensions;
    using global::System;
    using global::System.Linq;
    using global::System.Drawing;
    using global::System.Collections.Generic;
    using global::System.Text;
    using Drawing = global::System.Drawing;

    public class AdyenCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
    {
        /// <summary>
        /// Fixed size of the canvas every signature is fitted into before printing, whatever size
        /// it was captured at.
        /// </summary>
        private static readonly int SIGNATURE_WIDTH = 384;
        private static readonly int SIGNATURE_HEIGHT = 256;

        public bool CanFormat(DocumentPayment[] cardPayments)
        {
            // Claims the payment set if at least one payment carries a transaction of the
            // in-person type; the rest of the set may be anything.
            return cardPayments.Any(x => x.CardTransaction != CardTransaction.Null && x.CardTransaction.TransactionType == Common.Ordering.CardTransactionType.Adyen);
        }

        public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
        {
            // Empty input still yields a one-element array holding an empty string, so callers
            // always get exactly one element.
            if (cardPayments.Length == 0)
                return new[] { "" };

            // Only the CardTransaction.Null check filters here, so every payment with a
            // transaction is deserialized as AdyenTransactionData, regardless of its
            // TransactionType.
            var withTransactionPayments = cardPayments.Where(p => p.CardTransaction != CardTransaction.Null).ToArray();
            if (!withTransactionPayments.Any())
                return new[] { "" };

            var data = withTransactionPayments.Select(p => XmlSerializer<AdyenTransactionData>.Deserialize(p.CardTransaction.XmlDetails)).ToArray();
                              
            var builder = new StringBuilder();
            data
                .ToList()
                .ForEach(data => builder.AppendLine(CreateFor(data, template)));

            // All receipts are joined into a single string, each followed by a line break, and
            // returned as a one-element array.
            return new[] { builder.ToString() };
        }

        private string CreateFor(AdyenTransactionData data, PrintTemplate template)
        {
            // The column count is used only to center the signature heading; templates other than
            // EscPosTemplate fall back to 42 columns.
            var numberOfColumns = template.Is<EscPosTemplate>() ? template.As<EscPosTemplate>().Configuration.NumberOfColumns : 42;
            var builder = new StringBuilder();
            if (data.IsContactless) 
                builder
                .AppendLine("<img src=\"data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAgAAAACACAYAAAB9V9ELAAAABGdBTUEAALGPC/xhBQAAAAlwSFlzAAAOwgAADsIBFShKgAAAABl0RVh0U29mdHdhcmUAcGFpbnQubmV0IDQuMC4yMfEgaZUAAAnKSURBVHhe7d39ixRHGgBg//8/JYRAREICBokeQsAoEkwgIMEDbxWW3ezMrvHufshNxS6vtqf6a6a7p3vreeBFnX67qmagfN/57rn3FwBQHA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwArcu/evaPi+vr6QzUUUDgNACxQrnhPHVdXV9fV9EABNACwALmC3BaH2mw217nxmgK4u+xwOJFcwU1jzmfkufnrsd1ub6p04A7QAMCMcoU1xtLk1hgDWD87GSaWK6Ax1iK39hjAOtm9MJHwkvldLJi5+xQCWBe7FiZQQoFs+kAhsA52K4yo1IJY6v2GNbNLYQQK4CceA1gPOxSOpOjt85jA8tmZcCBFrl39MwLh39UhYAH8rwUHSAubS+i2Sx+rEMAy2I0w0BqLWbrm8/PzTXXzbNL5QwCnZyfCAGssYj///PNVuu5Trn0JawA+sQuhh7Rwra14PX78eO/7+g8fPjzZdf3TdQCnYwdCh7RgrbVo1e/Dqe/HUtYBJbP7oEVaqNZcrOr3I8SjR49O+uHFdC3A/Ow8aLH0IvX8+fPP7++H9/qrm/dcXV0t8ncJlrQWKI1dBw2WXpxyRb1NPTfETz/9NPgbAen5Yxh7PKAfOw4y1lCULi8vt+k6u9b7+vXrvW8DtOXn5M6vx83NzZ9Vem/xXGA+dhzUpMVs6dK1xgg/Q1wd3pPL71uwY35OOl5TdOmbB4zDboOaNRWiZ8+ebeJ602iS+0pgW35qSG6UzpGLVNPtwDTsNEgspQiFZ/FxHa9evWr8cF+QrjlGm6H50ZDcLk1zjzkH0M5Og8RSClBcR4y3b982NgHffPPNn/X8H374ofErfvXcEH30zeurae4hawIOZ5dBJRaeQz7ENra4ljTaDMnP5f76669/VIezYt6YmsaMt489H3CbHQaVJRWdtAjGaHsVIJd/eXmZfRUgNDi5/DZ9coZqGjPePvZ8wG12GOwsreiEZ+TpmrrWFpqDIflDcoOunHScEG3fRIjq53QFMC67CnbmLDJff/31xzjf0Gf1bYbkD8kN2o7Xx0nj6uoq+ypE+iHHLul4wHjsKIo3Z4E5Ozvb+9pek9zP+H733XcfqsN76rkhmuRyz8/Pt9XhPeF4Tjw3Jx7LHW87r0nbeMBwdhLFm7OovHjxYq+o379//2N1eE89N0STL7744n099+LiIlvU3717t9eIhPOrw7fE4zlNt6fi+SGur6//bmDivw9xzLnA/9lFFG/ughLnS6PJkNzwcvuQ/L65Xcf6iuOkcYj0NxCAw9lBFG/uYpK7Gt+DBw+yXz188+bN3isGv/zyyyifG+ib23VsiPAKQBxv6LmpY88Hdvuo+hOKNEYxOkQ6b9f8p85tuj1oO69NPO/Q84NjzgV2e6j6E4q0KyD/OEURicUrje12m/2AXy63yRS5TbdHbed2ieceez4wnJ1D0XbF45+nKCDhE/exeMV48ODBv6rDt9TzQjQZO7fp9rq+eU3i+SHiBwX7OHZeKJmdQ9F2xePiVAUkFq80cvrmBWPnNt2eE3M3m03j7xB0iWP0nTMYmg98YtdQtF3h+PuiPKcQC1caOX3zgilyu46nhuS2GTrOGHNCaewYirYrGv85VeGIRSuNnL55wZy5Merajg0x5Ot+Y8wHpbFjKNquaHgLoEduXe7cpjjWzc3Nv6u/thprPiiF3ULRdgVjMR8C/PLLL99Vh2+p54VoMlVuH7nxYsxl7vlgzewUirYrFk9PUTBioUqj6cNzudwmU+UOkRs3xtTmmgfuAjuFos1ZnFLpvF3zLyF3iNxYY8/RZq55YO3sEoo3d8F48uRJ72v2v379eu9SwE1vFQT13BBNhuQO0TbOmPO0mWseWDM7hOLNXSzifGk0/RRvLvfy8jL7VkHux4Du37+fvbhQUM8NMYauscacq8kcc8Da2SEUb85i8erVq71n9G1zD8n96quvzuq5u2bh6J8DHiods0nX8THMMQesmd1B8WKhmKNY5F7S3263N9XhW37//ffJmoVc7vv37zfV4aOl4zbpk3OsMPbNzU32lxahdNP/jwcrMHUhSu2eaf83zvfy5ctBP+0bXuavDu/J5TcZknuMrrFPPT+UzM6AnaUViouLi73rBLSt7+3bt5O9WnCMvnN0HT/GlGPDmtkVUFlSoYhrSePNmzeDXi04Pz9vfEk/lz+FIfN0HT/GVOPCmtkVUJmyAA0V15JGmyH5z5492/sA4G+//fZHdXg0cewovbZ/envUduxYU40La2ZHQGW73X5YSqGI64hxdnbW+Gz++++/v1VYQzx69GiUzwoco2nsdN6mmMKUY8Ma2Q2QmLoI9fXjjz9+fpYe/l7dnJWuOUabofmHahs7fPMhnT8XYwvfBphiXFgruwFqpipAU3j8+HHvqwoGuesQdDUYh0rnGOKQc/qacmxYGzsBamKRWEOhSNcao+lKgUEuf0qHzHPIOUNMOTasiV0AGVMXoTFsNpuP6Tq71nt2djboq4JjGjLfkNxDTDk2rIldAA2mLkRjSNfYtc56bohwtcHq8Czq86fqx0JMdRW/OD6UzA6AFksvFA8fPvz8Ybq2l/7TbzikcSq5tcSI6v8GxmV3QYe7UIjifUjj6dOnk3z4r6/6enLajgHHsbOgQ1qk1lqM6vfh1Pej7zr65gHD2VXQQ1qI1laM0msKxPj2228/VIdnl66jj6H5QD92FPR0fX196330tchd+vdUDl3DWh97WDI7CQZaYyFK19z2o0JTStdwqHSMEG0/jwy00wDAAdIiRLv0sRrr8dpsNp+vgAgcxu6BA6VFTSHKSx+f8GuA1c3AAvhfC46UFrnwXnV1c9HSxyQEsDx2JoxAwfuk/jh4jx6WSwMAI6oXwFLU73dJ9x3Wyi6FCZRSDOv38y7fV7hr7FaY0F0tkHf1fkFJ7FqYQa5ghliL3NpjAOtk98KMcgU0xtLk1hjDtx1g/TQAcCK5wprG3J+gz62hHsDdYUfDQuQKblMcIzdeU3imD3eXBgAWKleQpw7f24dyaABghXLFe2gAZfO/AAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAAXSAABAgTQAAFAgDQAAFEgDAAAF0gAAQIE0AABQIA0AABRIAwAABdIAAECBNAAAUCANAAAUSAMAAMX566//AfQnDNRtvu0TAAAAAElFTkSuQmCC\"/>")
                .AppendLine(" ");

            data
                .ReceiptItems
                .Each(item => builder.AppendLine($"{item.Label}: {item.Text}"));

            // IsValid requires points and a real width and height above 10, which also keeps
            // DrawUnscaled from creating a zero-sized bitmap.
            if (data.Signature.IsValid())
            {
                builder.AppendLine($"<b>{Localize.Text(Res.Doc.ESCPOS_CARD_CUSTOMER_SIGNATURE_SIGNATURE).ToUpper().AlignMiddle(numberOfColumns)}</b>");
                builder.AppendLine($"<img src=\"data:image/png;base64,{GetBase64SignatureImage(data.Signature)}\"/>")
                       .AppendLine(" ");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Public and static, so the same drawing path can be reached without an instance; the
        /// intermediate unscaled image is disposed once the scaled copy exists.
        /// </summary>
        public static string GetBase64SignatureImage(Signature signature)
        {
            using (var image = DrawUnscaled(signature))
            using (var scaled = ScaleSignature(image))
                return Convert.ToBase64String(scaled.ToPngByteArray());
        }

        private static Image ScaleSignature(Image image)
        {
            using (Bitmap scaled = new Bitmap(SIGNATURE_WIDTH, SIGNATURE_HEIGHT))
            {
                // Takes the smaller of the two ratios so the whole signature fits while keeping
                // its aspect ratio. For example, a 768×256 drawing gives ratioX 0.5 and ratioY
                // 1.0, so ratio 0.5 and a 384×128 result.
                float ratioX = (float)scaled.Width / image.Width;
                float ratioY = (float)scaled.Height / image.Height;
                float ratio = Math.Min(ratioX, ratioY);

                float newWidth = image.Width * ratio;
                float newHeight = image.Height * ratio;

                // Centers the scaled drawing; in the 768×256 example posX is 0 and posY is (256 −
                // 128) / 2 = 64, with white bands above and below.
                float posX = (scaled.Width - newWidth) / 2;
                float posY = (scaled.Height - newHeight) / 2;

                using (Graphics graphics = Graphics.FromImage(scaled))
                {
                    // Clearing to white first keeps the letterbox areas white rather than
                    // transparent before the 1-bit conversion.
                    graphics.Clear(Color.White);
                    graphics.DrawImage(image, new RectangleF(posX, posY, newWidth, newHeight));
                }

                // The 1-bit image is what is returned; the 384×256 bitmap itself is disposed when
                // its using block ends.
                return scaled.To1BitPerPixel();
            }
        }

        private static Image DrawUnscaled(Signature signature)
        {
            // The bitmap is sized to the largest X and Y below the separator limit, so the canvas
            // starts at the origin and is not cropped to the drawing's left or top edge.
            var maxWidth = signature.GetRealWidth();
            var maxHeight = signature.GetRealHeight();

            var bitmap = new Bitmap(maxWidth, maxHeight);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                using (Pen pen = new Pen(Color.Black, 5))
                {
                    graphics.Clear(Color.White);
                    // Strokes with a single point are skipped because DrawLines needs at least two
                    // points.
                    foreach (var stroke in GetStrokes(signature).Where(x => x.Length > 1))
                        graphics.DrawLines(pen, stroke);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Splits the flat point list into strokes, treating any point with X or Y above
        /// MAX_POINT_COORDINATE as a pen-up marker. For example, (1,1), (5,5), (60001,60001),
        /// (9,9), (12,12) gives two strokes of two points each.
        /// </summary>
        private static IEnumerable<Drawing.Point[]> GetStrokes(Signature signature)
        {
            var strokes = new List<Drawing.Point[]>();
            var points = signature.Points;
            var index = 0;
            var actualStroke = new List<Drawing.Point>();
            while (index < points.Length)
            {
                if (points[index].X > Signature.MAX_POINT_COORDINATE || points[index].Y > Signature.MAX_POINT_COORDINATE)
                {
                    // Consecutive markers, or a marker at the very start, produce no empty stroke
                    // because only a non-empty stroke is added.
                    if (actualStroke.Any())
                    {
                        strokes.Add(actualStroke.ToArray());
                        actualStroke.Clear();
                    }

                    index++;
                }
                else
                {
                    actualStroke.Add(new Drawing.Point(points[index].X, points[index].Y));
                    index++;
                }
            }

            // The last stroke has no marker after it, so it is added here.
            if (actualStroke.Any())
                strokes.Add(actualStroke.ToArray());

            return strokes;
        }
    }
}
