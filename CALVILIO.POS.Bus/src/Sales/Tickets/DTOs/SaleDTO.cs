/*
 * Reports the outcome of a sale (document id, serial number, and the net, paid and change amounts)
 * and compares sales by value.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class SaleDTO
    {
        public SaleDTO()
        {
            DocumentId = 0;
            SerialNumber = new SerialNumberDTO();
            NetAmount = 0;
            PaidAmount = 0;
            ChangeAmount = 0;
        }

        public int DocumentId { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public decimal NetAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal ChangeAmount { get; set; }

        /// <summary>
        /// Two sales are equal when the document id, serial number, net amount and change amount
        /// match. PaidAmount takes no part, so sales that differ only in paid amount compare equal.
        /// </summary>
        public bool Equals(SaleDTO obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.DocumentId == DocumentId && Equals(obj.SerialNumber, SerialNumber) && obj.NetAmount == NetAmount && obj.ChangeAmount == ChangeAmount;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only an exact SaleDTO can be equal, so subclass instances compare unequal.
            if (obj.GetType() != typeof (SaleDTO)) return false;
            return Equals((SaleDTO) obj);
        }

        /// <summary>
        /// Hashes the same four properties that Equals compares, so equal sales always get equal
        /// hashes. A null serial number adds 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = DocumentId;
                result = (result*397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
                result = (result*397) ^ NetAmount.GetHashCode();
                result = (result*397) ^ ChangeAmount.GetHashCode();
                return result;
            }
        }
    }
}
