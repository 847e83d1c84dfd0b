/*
 * Identifies a document by its series name and number, and compares by value.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SerialNumberDTO
    {
        public SerialNumberDTO()
        {
            SerieName = string.Empty;
            Number = 0;
        }

        public string SerieName { get; set; }

        public int Number { get; set; }

        /// <summary>
        /// object.Equals on the names treats two null names as equal and a null name against a
        /// non-null one as unequal. The numbers must match as well.
        /// </summary>
        public bool Equals(SerialNumberDTO obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj.SerieName, SerieName) && obj.Number == Number;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (SerialNumberDTO)) return false;
            return Equals((SerialNumberDTO) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The name's hash is multiplied by 397 before the XOR with Number. Example: a null
                // series name adds 0, so the hash is simply Number, which gives 5 for number 5.
                return ((SerieName != null ? SerieName.GetHashCode() : 0)*397) ^ Number;
            }
        }
    }
}
