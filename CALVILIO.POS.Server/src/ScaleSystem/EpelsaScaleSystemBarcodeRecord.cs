/*
 * Produces the Epelsa barcode-format block as 99 lines numbered 01 to 99, each repeating the same
 * network and local barcode codes. Equality and hashing look only at the two network codes.
 */
using System.Text;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class EpelsaScaleSystemBarcodeRecord
    {
        public string NetworkTotalizedCode { get; set; }
        public string NetworkRegularCode { get; set; }
        public string LocalTotalizedCode { get; set; }
        public string LocalRegularCode { get; set; }

        /// <summary>
        /// Each line is "701", the two-digit line number, then ten 12-character fields: network
        /// totalized, network regular, blank, network regular, network regular, local totalized,
        /// local regular, blank, local regular and local regular. That makes 125 characters per
        /// line. All four code properties must be non-null.
        /// </summary>
        public string GetFileContent()
        {
            var builder = new StringBuilder();
            for (var i = 1; i < 100; i++)
            {
                builder.Append("7")
                       .Append("0")
                       .Append("1")
                       .Append(i.ToString("D2"))
                       .Append(NetworkTotalizedCode.PadRight(12).Substring(0, 12))
                       .Append(NetworkRegularCode.PadRight(12).Substring(0, 12))
                       .Append(" ".PadRight(12))
                       .Append(NetworkRegularCode.PadRight(12).Substring(0, 12))
                       .Append(NetworkRegularCode.PadRight(12).Substring(0, 12))
                       .Append(LocalTotalizedCode.PadRight(12).Substring(0, 12))
                       .Append(LocalRegularCode.PadRight(12).Substring(0, 12))
                       .Append(" ".PadRight(12))
                       .Append(LocalRegularCode.PadRight(12).Substring(0, 12))
                       .Append(LocalRegularCode.PadRight(12).Substring(0, 12));
                if (i != 99)
                {
                    builder.AppendLine();
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The static object.Equals handles null codes on either side. The local codes are not
        /// compared, and GetHashCode matches that by hashing only the network codes.
        /// </summary>
        public bool Equals(EpelsaScaleSystemBarcodeRecord other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other) || Equals(other.NetworkTotalizedCode, NetworkTotalizedCode) && Equals(other.NetworkRegularCode, NetworkRegularCode);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Compares against the exact type, so instances of derived types are rejected.
            if (obj.GetType() != typeof (EpelsaScaleSystemBarcodeRecord))
            {
                return false;
            }

            return Equals((EpelsaScaleSystemBarcodeRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((NetworkTotalizedCode != null ? NetworkTotalizedCode.GetHashCode() : 0) * 397) ^ (NetworkRegularCode != null ? NetworkRegularCode.GetHashCode() : 0);
            }
        }
    }
}
