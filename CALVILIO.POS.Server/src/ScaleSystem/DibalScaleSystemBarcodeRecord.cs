/*
 * Builds one fixed-width text record for a scale from a scale number, a date and two codes, and
 * compares records by value on those four fields.
 */
using System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.ScaleSystem
{
   public class DibalScaleSystemBarcodeRecord
   {
      /// <summary>
      /// Placeholders are the scale number twice as two digits, the date as yyMMdd, the time as
      /// HHmm, then the totalized and regular codes; all other characters are fixed.
      /// </summary>
      private const string ZH_REGISTRY = "{0:D2}ZH{1:D2}{2:yyMMdd}{3:HHmm}0000001001000000000000000000000000100000003301{4}1{5}0000000000100000100000000000000000000000040";
      public int ScaleNumber { private get; set; }
      public DateTime Date { private get; set; }
      public string TotalizedCode { private get; set; }
      public string RegularCode { private get; set; }

      public string GetFileContent()
      {
         // Each code is padded with spaces or cut to exactly 12 characters, so "ABC" fills 12
         // columns and a 14-character code loses its last two.
         return ZH_REGISTRY.F(ScaleNumber, ScaleNumber, Date, Date, TotalizedCode.PadRight(12).Substring(0,12), RegularCode.PadRight(12).Substring(0, 12));
      }

      protected bool Equals(DibalScaleSystemBarcodeRecord other)
      {
         return ScaleNumber == other.ScaleNumber && Date.Equals(other.Date) && string.Equals(TotalizedCode, other.TotalizedCode) && string.Equals(RegularCode, other.RegularCode);
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj)) return false;
         if (ReferenceEquals(this, obj)) return true;
         if (obj.GetType() != this.GetType()) return false;
         return Equals((DibalScaleSystemBarcodeRecord) obj);
      }

      public override int GetHashCode()
      {
         unchecked
         {
            // Mixes the same four fields Equals compares, so equal records hash alike; unchecked
            // lets the multiplications wrap.
            var hashCode = ScaleNumber;
            hashCode = (hashCode*397) ^ Date.GetHashCode();
            hashCode = (hashCode*397) ^ (TotalizedCode != null ? TotalizedCode.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (RegularCode != null ? RegularCode.GetHashCode() : 0);
            return hashCode;
         }
      }
   }
}
