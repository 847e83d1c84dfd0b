/*
 * Builds one fixed-width sale-format line for a Dibal scale from its properties, and compares
 * records by value. GetFileContent pads or cuts each field to its slot, so every text field is 25
 * characters, the price is an 8-digit integer and the free text is 1024 characters. Every string
 * property must be set before GetFileContent is called, because null strings throw on the padding
 * calls. Equals and GetHashCode use the same fields, so equal records share a hash and can be
 * deduplicated in hash-based collections.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class DibalScaleSystemSaleFormatRecord
    {
        public string PLU { private get; set; }
        public string Key { get; set; }
        public decimal Price { get; set; }
        public string Name { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Text3 { get; set; }
        public string Text4 { get; set; }
        public string Text5 { get; set; }
        public string TextG { get; set; }
        public string SectionId { get; set; }
        public string Barcode { get; set; }
        
        public bool IsSoldByWeight { get; set; }

        /// <summary>
        /// The widths are 6 (PLU) + 3 (key) + 6 × 25 (name and five texts) + 8 (price) + 1 (weight
        /// flag) + 4 (section) + 12 (barcode) + 1024 (TextG), which makes 1208 characters. Numeric
        /// slots are zero-padded on the left, Key and Barcode are space-padded on the left, and
        /// texts are space-padded on the right. Padding first and then Substring both fills short
        /// values and cuts long ones.
        /// </summary>
        public string GetFileContent()
        {
            return PLU.PadLeft(6, '0').Substring(0, 6) +
                   Key.PadLeft(3).Substring(0, 3) +
                   Name.PadRight(25).Substring(0, 25) +
                   Text1.PadRight(25).Substring(0, 25) +
                   Text2.PadRight(25).Substring(0, 25) +
                   Text3.PadRight(25).Substring(0, 25) +
                   Text4.PadRight(25).Substring(0, 25) +
                   Text5.PadRight(25).Substring(0, 25) +
                   ((int)(Price * (decimal)Math.Pow(10, Currency.DecimalDigits))).ToString("D8") +
                   (IsSoldByWeight ? "0" : "1") +
                   SectionId.PadLeft(4, '0').Substring(0, 4) + 
                   Barcode.PadLeft(12).Substring(0, 12) +
                   TextG.Replace("\r", "\x4")
                        .Replace('\n', '\x4')
                        .PadRight(1024, ' ')
                        .Substring(0, 1024);
        }

        /// <summary>
        /// TextG is not part of equality or the hash, so records that differ only in that text
        /// compare equal.
        /// </summary>
        protected bool Equals(DibalScaleSystemSaleFormatRecord other)
        {
            return string.Equals(PLU, other.PLU) && 
                   Key == other.Key &&
                   Price == other.Price &&
                   string.Equals(Name, other.Name) &&
                   string.Equals(Text1, other.Text1) &&
                   string.Equals(Text2, other.Text2) &&
                   string.Equals(Text3, other.Text3) &&
                   string.Equals(Text4, other.Text4) &&
                   string.Equals(Text5, other.Text5) &&
                   SectionId == other.SectionId &&
                   string.Equals(Barcode, other.Barcode) && IsSoldByWeight.Equals(other.IsSoldByWeight);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((DibalScaleSystemSaleFormatRecord) obj);
        }

        public override int GetHashCode()
        {
            // Overflow in the 397 multiply-and-xor chain wraps instead of throwing, and null
            // strings add 0.
            unchecked
            {
                var hashCode = (PLU != null ? PLU.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Key != null ? Key.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Price.GetHashCode();
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text1 != null ? Text1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text2 != null ? Text2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text3 != null ? Text3.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text4 != null ? Text4.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text5 != null ? Text5.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SectionId != null ? SectionId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Barcode != null ? Barcode.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsSoldByWeight.GetHashCode();
                return hashCode;
            }
        }
    }
}
