/*
 * Renders one Epelsa sale-format (article) line from the record's identity, price, selling mode,
 * name and barcode, and compares records by value. The line uses fixed-width zero-padded numbers
 * and fixed literal filler blocks around the variable fields.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class EpelsaScaleSystemSaleFormatRecord
    {
        public int Id { get; set; }
        public int Counter { get; set; }
        public string Name { get; set; }
        public string PLU { get; set; }
        public decimal Price { get; set; }
        
        public bool IsSoldByWeight { get; set; }
        public string Barcode { get; set; }
        public int FamilyId { get; set; }

        /// <summary>
        /// PLU is inserted as given, with no padding or cutting, so its length decides the offset
        /// of every field after it. Name and Barcode are right-padded with spaces and cut to 25 and
        /// 12 characters and must be non-null.
        /// </summary>
        public string GetFileContent()
        {
            return "50" + Id.ToString("D6") +
                   Counter.ToString("D2") +
                   PLU +
                   "000" +
                   FamilyId.ToString("D4") +
                   ((int)(Price * (decimal)Math.Pow(10, Currency.DecimalDigits))).ToString("D5") +
                   (IsSoldByWeight ? "W" : "U") +
                   "0000" +
                   Name.PadRight(25).Substring(0, 25) +
                   "0000000000000000000000" +
                   Barcode.PadRight(12).Substring(0, 12) +
                   "00";
        }

        /// <summary>
        /// FamilyId is written to the line but is not part of equality or the hash.
        /// </summary>
        protected bool Equals(EpelsaScaleSystemSaleFormatRecord other)
        {
            return Id == other.Id && 
                   Counter == other.Counter &&
                   string.Equals(Name, other.Name) && 
                   string.Equals(PLU, other.PLU) && 
                   Price == other.Price && 
                   IsSoldByWeight.Equals(other.IsSoldByWeight) && 
                   string.Equals(Barcode, other.Barcode);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((EpelsaScaleSystemSaleFormatRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ Counter;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (PLU != null ? PLU.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Price.GetHashCode();
                hashCode = (hashCode * 397) ^ IsSoldByWeight.GetHashCode();
                hashCode = (hashCode * 397) ^ (Barcode != null ? Barcode.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
