/*
 * Carries a supplier's details: Cif, fiscal and business names, a surcharge flag, address, notes
 * and two display flags. Equality covers all nine properties.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SupplierDetailsDTO
{
    public SupplierDetailsDTO()
    {
        Id = 0;
        Cif = "";
        FiscalName = "";
        BusinessName = "";
        ApplySurcharge = false;
        Address = new AddressDTO();
        Notes = string.Empty;
        ShowSupplierProductsInPurchaseDocumentOnly = false;
        HidePrices = false;
    }

    public int Id { get; set; }
    public string Cif { get; set; }
    public string FiscalName { get; set; }
    public bool ApplySurcharge { get; set; }
    public AddressDTO Address { get; set; }
    public string Notes { get; set; }
    public bool ShowSupplierProductsInPurchaseDocumentOnly { get; set; }
    public string BusinessName { get; set; }
    public bool HidePrices { get; set; }

    protected bool Equals(SupplierDetailsDTO other)
    {
        // Equals(Address, other.Address) is the static object.Equals: the same reference or two
        // nulls give true, a single null gives false, and otherwise AddressDTO's own Equals
        // decides.
        return Id == other.Id && Cif == other.Cif && FiscalName == other.FiscalName && ApplySurcharge == other.ApplySurcharge && Equals(Address, other.Address) && Notes == other.Notes && ShowSupplierProductsInPurchaseDocumentOnly == other.ShowSupplierProductsInPurchaseDocumentOnly && BusinessName == other.BusinessName &&HidePrices==other.HidePrices;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The runtime types must match exactly, so a derived instance never equals a
        // SupplierDetailsDTO.
        if (obj.GetType() != GetType()) return false;
        return Equals((SupplierDetailsDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The hash covers the same nine properties in the same order as Equals. Null strings
            // and a null Address add 0, bool hashes add 1 or 0, and unchecked lets the multiply by
            // 397 wrap. Consistency for Address rests on AddressDTO's GetHashCode.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (FiscalName != null ? FiscalName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ ApplySurcharge.GetHashCode();
            hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Notes != null ? Notes.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ ShowSupplierProductsInPurchaseDocumentOnly.GetHashCode();
            hashCode = (hashCode * 397) ^ (BusinessName != null ? BusinessName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ HidePrices.GetHashCode();
            return hashCode;
        }
    }
}
