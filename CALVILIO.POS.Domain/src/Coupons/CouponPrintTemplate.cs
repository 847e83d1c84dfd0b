/*
 * Stores a printable coupon layout as a list of template elements and turns it into a single
 * template string. BuildTemplate wraps the elements in a fixed header and footer and passes each
 * one through ReplacePlaceHolders. That step rewrites brace placeholders into $data.Property$
 * references resolved against CouponPrintData, optionally with an alignment and length format.
 * CreateDefault supplies a ready 42-column layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;


namespace CALVILIO.POS.Domain.Coupons
{
    public class CouponPrintTemplate : LogicalDeletionEntity<CouponPrintTemplate>
    {
        private const string TEMPLATE_HEADER = "<cpp10>";
        private const string TEMPLATE_FOOTER = "\r\n\r\n\r\n\r\n\r\n\r\n\r\n</cpp10><pcut/>"; //El pcut es muy importante (CORTE AUTOMATICO)
        /// <summary>
        /// Matches {Property} or {Property:AN}, where A is L, R or C and N is an optional digit
        /// count. For example, {Cif:R15} yields property Cif, align R and length 15, while
        /// {CouponCode:C} yields an empty length.
        /// </summary>
        private static readonly Regex REGEX = new Regex(@"\{(?<property>\w+)(:(?<align>[LRC])(?<length>\d*))?\}");

        /// <summary>
        /// Names listed here expand to fixed barcode markup bound to CouponCode instead of a plain
        /// data reference. Any alignment written with them is ignored.
        /// </summary>
        public static readonly Dictionary<string, string> SPECIAL_PROPERTIES = new Dictionary<string, string>
        {
            {"QR", @"<qr value=""$data.CouponCode$""/>"},
            {"Code39", @"<code39 value=""$data.CouponCode$""/>"},
        };

        public CouponPrintTemplate()
        {
            NumberOfColumns = 42;
            Name = string.Empty;
            Elements = new Printing.EscPos.Elements.ListElement();
        }

        public virtual int NumberOfColumns { get; set; }
        public virtual string Name { get; set; }
        public virtual Printing.EscPos.Elements.ListElement Elements { get; set; }

        /// <summary>
        /// Each element becomes one line after placeholder replacement, in list order, between
        /// TEMPLATE_HEADER and TEMPLATE_FOOTER. An empty element list yields only the header and
        /// footer.
        /// </summary>
        public virtual string BuildTemplate()
        {
            var result = new System.Text.StringBuilder().Append(TEMPLATE_HEADER);
            foreach (var element in Elements)
            {
                result.AppendLine(ReplacePlaceHolders(element, NumberOfColumns));
            }
            result.Append(TEMPLATE_FOOTER);
            return result.ToString();
        }

        //Reemplaza código en el template de placeholders a la propiedad concreta del dominio, p.e. 
        //{Address:L30} => $data.Address$;format="align=left&length=30"$
        //{Address} => $data.Address$
        public static string ReplacePlaceHolders(Printing.EscPos.Elements.ITemplateElement element, int columns)
        {
            return REGEX.Replace(element.BuildTemplate(), match =>
            {
                var property = match.Groups["property"];
                if (SPECIAL_PROPERTIES.ContainsKey(property.Value))
                {
                    return SPECIAL_PROPERTIES[property.Value];
                }
                // Names that are neither special nor a CouponPrintData property are returned
                // unchanged, so a misspelt placeholder stays literal in the printed text.
                if (IsValidProperty(property.Value) == false)
                {
                    return match.ToString();
                }
                var align = match.Groups["align"];
                var length = match.Groups["length"];
                var result = "$data." + property.Value;
                // Without an alignment letter, any length digits are dropped and only the bare
                // reference is emitted. With one, {DocumentNumber:R25} becomes
                // $data.DocumentNumber;format="align=right&length=25"$.
                if (align.Success)
                {
                    var fixedLength = GetLength(element, length.Value, columns);
                    result += ";format=\"align={0}&length={1}\"".F(GetAlign(align.Value), fixedLength);
                }
                return result + "$";
            });
        }

        // Si se ha indicado longitud, se deja así. Si no, se calcula en función del ancho de la columna y de si el texto está en Doble Ancho o no procede
        private static string GetLength(Printing.EscPos.Elements.ITemplateElement element, string length, int columns)
        {
            // An explicit length wins. Otherwise a double-width text element gets half the columns
            // and anything else the full width. On 42 columns, {CreatedByProduct:C} gets 42, or 21
            // if its element were double width, and double height alone does not halve it.
            return string.IsNullOrEmpty(length) ? (element is Printing.EscPos.Elements.TextElement && ((Printing.EscPos.Elements.TextElement) element).Format.DoubleWidth ? columns/2 : columns).ToString() : length;
        }

        private static bool IsValidProperty(string value)
        {
            // The match uses ordinal, case-sensitive comparison, so {Date} is recognised but
            // {date} is not.
            return typeof(CouponPrintData).GetProperties().Any(x => x.Name == value);
        }

        private static string GetAlign(string value)
        {
            switch (value)
            {
                case "L":
                    return "left";
                case "C":
                    // Centre alignment is emitted as "middle".
                    return "middle";
                case "R":
                    return "right";
            }
            return "left";
        }


        public override string ToString()
        {
            return $"Plantilla de Entradas/{Id}: {Name}";
        }

        /// <summary>
        /// Widths add up to the 42 columns. Each separator is 42 characters. Date (10) + space +
        /// Time (5) + space + 25 gives 42, and Company 26 + space + Cif 15 gives 42.
        /// </summary>
        public static CouponPrintTemplate CreateDefault()
        {
            return new CouponPrintTemplate
            {
                Name = Localize.Text(Res.Const.DEFAULT_COUPON_PRINT_TEMPLATE),
                NumberOfColumns = 42,
                Elements = new Printing.EscPos.Elements.ListElement
                {
                    new Printing.EscPos.Elements.TextElement { Text = "==========================================" },
                    new Printing.EscPos.Elements.TextElement { Text = "{Date} {Time} {DocumentNumber:R25}", Format = {Bold = true} },
                    new Printing.EscPos.Elements.TextElement { Text = "==========================================" },
                    new Printing.EscPos.Elements.TextElement { Text = "" },
                    new Printing.EscPos.Elements.TextElement { Text = "" },
                    new Printing.EscPos.Elements.TextElement { Text = "{CreatedByProduct:C}", Format = {Bold = true, DoubleHeight = true} },
                    new Printing.EscPos.Elements.TextElement { Text = "" },
                    new Printing.EscPos.Elements.TextElement { Text = "{Code39}", Format = {Bold = true, DoubleHeight = true} },
                    new Printing.EscPos.Elements.TextElement { Text = "{CouponCode:C}" },
                    new Printing.EscPos.Elements.TextElement { Text = "" },
                    new Printing.EscPos.Elements.TextElement { Text = "==========================================" },
                    new Printing.EscPos.Elements.TextElement { Text = "{Company:L26} {Cif:R15}" },
                    new Printing.EscPos.Elements.TextElement { Text = "==========================================" },
                }
            };
        }
    }
}
