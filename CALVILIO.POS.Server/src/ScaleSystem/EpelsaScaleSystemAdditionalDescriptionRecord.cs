/*
 * Builds an Epelsa additional-description line holding up to five 25-character texts for one
 * product, and compares records by product id and those texts. The line is "Z", a six-digit
 * product id, the five texts and five blank 25-character fields, which makes 257 characters when
 * the id fits in six digits. Every text must be non-null when the line is built.
 */
using System;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class EpelsaScaleSystemAdditionalDescriptionRecord
    {
        public int ProductId { get;  set; }
        public string Text1 { get;  set; }
        public string Text2 { get;  set; }
        public string Text3 { get;  set; }
        public string Text4 { get;  set; }
        public string Text5 { get;  set; }

        /// <summary>
        /// Each text is right-padded with spaces and then cut, so longer input is silently
        /// truncated to 25 characters. For example, ProductId 42 renders as "Z000042". Ids above
        /// 999999 take more digits and push every later field to the right.
        /// </summary>
        public string GetFileContent()
        {
            return "Z" + ProductId.ToString("D6") + 
                   Text1.PadRight(25).Substring(0, 25) +
                   Text2.PadRight(25).Substring(0, 25) +
                   Text3.PadRight(25).Substring(0, 25) +
                   Text4.PadRight(25).Substring(0, 25) +
                   Text5.PadRight(25).Substring(0, 25) +
                   "".PadRight(25) +
                   "".PadRight(25) +
                   "".PadRight(25) +
                   "".PadRight(25) +
                   "".PadRight(25);
        }

        /// <summary>
        /// Every field that goes into the output takes part in equality and in the hash.
        /// </summary>
        protected bool Equals(EpelsaScaleSystemAdditionalDescriptionRecord other)
        {
            return ProductId == other.ProductId && string.Equals(Text1, other.Text1) && string.Equals(Text2, other.Text2) &&
                   string.Equals(Text3, other.Text3) && string.Equals(Text4, other.Text4) && string.Equals(Text5, other.Text5);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((EpelsaScaleSystemAdditionalDescriptionRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ProductId;
                hashCode = (hashCode * 397) ^ (Text1 != null ? Text1.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text2 != null ? Text2.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text3 != null ? Text3.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text4 != null ? Text4.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Text5 != null ? Text5.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
