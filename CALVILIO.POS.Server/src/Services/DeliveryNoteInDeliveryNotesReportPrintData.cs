/*
 * Turns one listed delivery note into a print row with a "serie-number" label and its gross and
 * net amounts. The row is filled once by the constructor and read-only afterwards. Equality and
 * hashing both use the same three values, so equal rows hash alike.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public class DeliveryNoteInDeliveryNotesReportPrintData
    {
        public string FullSerialNumber { get; private set; }
        public decimal GrossAmount { get; private set; }
        public decimal NetAmount { get; private set; }
        

        public DeliveryNoteInDeliveryNotesReportPrintData(DeliveryNoteInListDTO deliveryNote) {
            // Joins serie and number with a hyphen, so serie "A" with number 12 gives "A-12".
            FullSerialNumber = string.Format("{0}-{1}",deliveryNote.Serie,deliveryNote.Number);
            NetAmount = deliveryNote.NetAmount;
            GrossAmount = deliveryNote.GrossAmount;
        }

        #region Equality

        public bool Equals(DeliveryNoteInDeliveryNotesReportPrintData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Matches on label and both amounts. The static Equals on the label also treats two
            // null labels as equal.
            return Equals(other.FullSerialNumber, FullSerialNumber) && other.GrossAmount == GrossAmount && other.NetAmount == NetAmount;            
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
            // Matches only the exact type, so a subclass instance never equals a base instance.
            return obj.GetType() == typeof(DeliveryNoteInDeliveryNotesReportPrintData) && Equals((DeliveryNoteInDeliveryNotesReportPrintData)obj);
        }

        public override int GetHashCode()
        {
            // Wraps on overflow instead of throwing; a null label adds 0 before each amount is
            // mixed in with the 397 multiplier.
            unchecked
            {
                var hashCode = (FullSerialNumber != null ? FullSerialNumber.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ GrossAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ NetAmount.GetHashCode();
                return hashCode;
            }
        }
        #endregion
    }
}
