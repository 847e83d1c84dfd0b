/*
 * Represents one editable incoming delivery note line, with value equality over all eleven
 * properties and a matching hash code. Equal lines must produce equal hashes, so a property added
 * later has to join both Equals and GetHashCode. Because the hash reads mutable properties, a line
 * changed after being placed in a hash-based collection will no longer be found there.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class IncomingDeliveryNoteLineForEditionDTO
    {
        public IncomingDeliveryNoteLineForEditionDTO()
        {
            Id = 0;
            Product = new PurchasedProductDTO();
            PricePerPurchaseUnit = 0;
            QuantityInPurchaseUnit = 0;
            DiscountPercentage = 0;
            CashDiscount = 0;
            // PurchaseOrderLineId starts null, while Id starts at zero.
            PurchaseOrderLineId = null;
            PurchaseOrderReference = "";
            HasPurchaseConditionApplied = false;
            Notes = "";
            Lot = new LotInDocumentDTO();
        }

        public int Id { get; set; }
        public PurchasedProductDTO Product { get; set; }
        public decimal PricePerPurchaseUnit { get; set; }
        public decimal QuantityInPurchaseUnit { get; set; }
        public decimal DiscountPercentage { get; set; }
        public decimal CashDiscount { get; set; }
        public int? PurchaseOrderLineId { get; set; }
        public string PurchaseOrderReference { get; set; }
        public bool HasPurchaseConditionApplied { get; set; }
        public string Notes { get; set; }
        public LotInDocumentDTO Lot { get; set; }

        protected bool Equals(IncomingDeliveryNoteLineForEditionDTO other)
        {
            // Id is part of the comparison, so otherwise identical lines with different ids
            // differ. Product and Lot go through static object.Equals, which is true for two
            // nulls, false for one null, and otherwise defers to their own Equals, so equality is
            // only as deep as those types define it. Decimals compare by value, so 1.0 and 1.00
            // match.
            return Id == other.Id && Equals(Product, other.Product) && PricePerPurchaseUnit == other.PricePerPurchaseUnit &&
                   QuantityInPurchaseUnit == other.QuantityInPurchaseUnit && DiscountPercentage == other.DiscountPercentage && 
                   CashDiscount == other.CashDiscount && PurchaseOrderLineId == other.PurchaseOrderLineId && string.Equals(PurchaseOrderReference, other.PurchaseOrderReference) && 
                   HasPurchaseConditionApplied.Equals(other.HasPurchaseConditionApplied) && string.Equals(Notes, other.Notes) && Equals(Lot, other.Lot);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((IncomingDeliveryNoteLineForEditionDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from Id and folds in each field as hash*397 XOR fieldHash, with null
                // references and a null PurchaseOrderLineId contributing zero. For Id 5 and a null
                // Product, the first step gives 5*397 = 1985, and 1985 XOR 0 = 1985.
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Product != null ? Product.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ PricePerPurchaseUnit.GetHashCode();
                hashCode = (hashCode * 397) ^ QuantityInPurchaseUnit.GetHashCode();
                hashCode = (hashCode * 397) ^ DiscountPercentage.GetHashCode();
                hashCode = (hashCode * 397) ^ CashDiscount.GetHashCode();
                hashCode = (hashCode * 397) ^ PurchaseOrderLineId.GetHashCode();
                hashCode = (hashCode * 397) ^ (PurchaseOrderReference != null ? PurchaseOrderReference.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ HasPurchaseConditionApplied.GetHashCode();
                hashCode = (hashCode * 397) ^ (Notes != null ? Notes.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Lot != null ? Lot.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
