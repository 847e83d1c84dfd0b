/*
 * Summarizes one ticket: its sale center and location, creation date, users, amounts, companions,
 * customer fiscal name, usage and prepayment flags, and the rules for asking companions and a
 * friendly name. Equality is by value. Equals(object) requires the exact runtime type and defers
 * to the protected typed Equals, which compares nineteen properties. GetHashCode mixes the same
 * nineteen, so the two stay consistent.
 */
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class TicketSummaryDTO
    {
        /// <summary>
        /// Strings start empty, nullable values null, enums Never and GlobalId Guid.Empty.
        /// PreparationNumber and HasPrepayments are not set here and keep the language defaults,
        /// null and false.
        /// </summary>
        public TicketSummaryDTO()
        {
            Id = 0;
            SaleCenterId = 0;
            SaleCenterName = String.Empty;
            SaleLocationName = String.Empty;
            CreationDate = null;
            OpenerUser = String.Empty;
            CurrentUser = String.Empty;
            BlockerPos = String.Empty;
            NetAmount = 0;
            PendingAmount = 0;
            TableCompanions = null;
            CustomerFiscalName = String.Empty;
            IsInUse = false;
            FriendlyName = "";
            TablePaymentReference = "";
            AskForTableCompanions = WhenAskForTableCompanions.Never;
            AskForFriendlyName = WhenAskForFriendlyName.Never;
            GlobalId = Guid.Empty;
            IsInactive = false;
        }
        public int Id { get; set; }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public string SaleLocationName { get; set; }

        /// <summary>
        /// The creation date of the ticket
        /// </summary>
        public DateTime? CreationDate { get; set; }

        public string OpenerUser { get; set; }

        /// <summary>
        /// BlockerPos is not part of Equals or GetHashCode, so two summaries that differ only in it
        /// compare equal.
        /// </summary>
        public string BlockerPos { get; set; }

        /// <summary>
        /// Decimal equality ignores scale, so NetAmount 10.5 and 10.50 compare equal, and because
        /// decimal hashing follows equality they also hash alike.
        /// </summary>
        public decimal NetAmount { get; set; }

        public int? TableCompanions { get; set; }

        public string CustomerFiscalName { get; set; }

        /// <summary>
        /// True if the ticket is already opened an in use
        /// </summary>
        public bool IsInUse { get; set; }

        public string FriendlyName { get; set; }

        /// <summary>
        /// Last user who has used the ticket
        /// </summary>
        public string CurrentUser { get; set; }

        public string TablePaymentReference { get; set; }

        /// <summary>
        /// When the table companions must be asked to the cashier or not
        /// </summary>
        public WhenAskForTableCompanions AskForTableCompanions { get; set; }

        public Guid GlobalId { get; set; }

        public decimal PendingAmount { get; set; }

        /// <summary>
        /// When the friendly name must be asked to the cashier or not
        /// </summary>
        public WhenAskForFriendlyName AskForFriendlyName { get; set; }

        /// <summary>
        /// If the ticket was prepared, its ordering number
        /// </summary>
        public int? PreparationNumber { get; set; }

        public bool HasPrepayments { get; set; }

        /// <summary>
        /// True if the sale location of the ticket is inactive
        /// </summary>
        public bool IsInactive { get; set; }

        /// <summary>
        /// Compares every property except BlockerPos and IsInactive, so a changed IsInactive alone
        /// leaves two summaries equal. The strings use the static string.Equals, where null equals
        /// null, and the nullable values use lifted ==. The other argument must be non-null; the
        /// only caller shown checks for null first.
        /// </summary>
        protected bool Equals(TicketSummaryDTO other)
        {
            return Id == other.Id &&
                   SaleCenterId == other.SaleCenterId &&
                   string.Equals(SaleCenterName, other.SaleCenterName) &&
                   string.Equals(SaleLocationName, other.SaleLocationName) &&
                   CreationDate.Equals(other.CreationDate) &&
                   NetAmount == other.NetAmount &&
                   TableCompanions == other.TableCompanions &&
                   string.Equals(CustomerFiscalName, other.CustomerFiscalName) &&
                   string.Equals(OpenerUser, other.OpenerUser) &&
                   IsInUse.Equals(other.IsInUse) &&
                   string.Equals(FriendlyName, other.FriendlyName) &&
                   string.Equals(CurrentUser, other.CurrentUser) &&
                   string.Equals(TablePaymentReference, other.TablePaymentReference) &&
                   AskForTableCompanions == other.AskForTableCompanions &&
                   GlobalId.Equals(other.GlobalId) &&
                   PendingAmount == other.PendingAmount &&
                   AskForFriendlyName == other.AskForFriendlyName &&
                   PreparationNumber == other.PreparationNumber &&
                   HasPrepayments.Equals(other.HasPrepayments);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requiring identical runtime types keeps equality symmetric between a base instance
            // and a subclass instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((TicketSummaryDTO)obj);
        }

        /// <summary>
        /// Hashes exactly the nineteen properties that Equals compares. A property mixed in here
        /// but not compared there would let equal summaries hash differently, which would break
        /// dictionary and set lookups.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 397 wrap around int instead of
            // throwing OverflowException in a checked build.
            unchecked
            {
                // Seeds the hash with Id and folds in each field as hash * 397 XOR fieldHash. For
                // example, Id 2 and SaleCenterId 5 give 794 ^ 5 = 799 before the names are mixed
                // in.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ SaleCenterId;
                // Null strings contribute 0, which matches string.Equals treating two nulls as
                // equal.
                hashCode = (hashCode * 397) ^ (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SaleLocationName != null ? SaleLocationName.GetHashCode() : 0);
                // Nullable GetHashCode returns 0 when there is no value, so a null CreationDate is
                // hashed without throwing.
                hashCode = (hashCode * 397) ^ CreationDate.GetHashCode();
                hashCode = (hashCode * 397) ^ NetAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ TableCompanions.GetHashCode();
                hashCode = (hashCode * 397) ^ (CustomerFiscalName != null ? CustomerFiscalName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (OpenerUser != null ? OpenerUser.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IsInUse.GetHashCode();
                hashCode = (hashCode * 397) ^ (FriendlyName != null ? FriendlyName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (CurrentUser != null ? CurrentUser.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (TablePaymentReference != null ? TablePaymentReference.GetHashCode() : 0);
                // Enums are cast to int so their numeric value is mixed in directly.
                hashCode = (hashCode * 397) ^ (int)AskForTableCompanions;
                hashCode = (hashCode * 397) ^ GlobalId.GetHashCode();
                hashCode = (hashCode * 397) ^ PendingAmount.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)AskForFriendlyName;
                hashCode = (hashCode * 397) ^ PreparationNumber.GetHashCode();
                hashCode = (hashCode * 397) ^ HasPrepayments.GetHashCode();
                return hashCode;
            }
        }
    }

}
