/*
 * Renders one 16-character Epelsa key record that assigns a product to a key on a scale counter
 * and table, with a deletion flag, and compares records by counter, key, product and table.
 */
namespace CALVILIO.POS.Server.ScaleSystem
{
    public class EpelsaScaleSystemKeyRecord
    {
        public bool Deleted { get; set; }
        public int ScaleCounterNumber { get; set; }
        public int KeyCode { get; set; }
        public int ProductId { get; set; }
        public int TableCode { get; set; }

        public string GetFileContent()
        {
            string deleted = Deleted ? "1" : "0";
            return "@" + deleted + "0" + ScaleCounterNumber.ToString("D2") + KeyCode.ToString("D3") +
                   ProductId.ToString("D6") + TableCode.ToString("D2");
        }

        /// <summary>
        /// Deleted is not part of equality or the hash, so a deletion record equals the live record
        /// for the same key.
        /// </summary>
        public bool Equals(EpelsaScaleSystemKeyRecord other)
        {
            if(ReferenceEquals(null, other))
            {
                return false;
            }

            return ReferenceEquals(this, other) ||
                   other.ScaleCounterNumber == ScaleCounterNumber &&
                   other.KeyCode == KeyCode &&
                   other.ProductId == ProductId &&
                   other.TableCode == TableCode;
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

            if (obj.GetType() != typeof (EpelsaScaleSystemKeyRecord))
            {
                return false;
            }

            return Equals((EpelsaScaleSystemKeyRecord) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = ScaleCounterNumber;
                hashCode = (hashCode * 397) ^ KeyCode;
                hashCode = (hashCode * 397) ^ ProductId;
                hashCode = (hashCode * 397) ^ TableCode;
                return hashCode;
            }
        }
    }
}
