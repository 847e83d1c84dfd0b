/*
 * Describes one supplier row in a list, including address, account code and summary texts of its
 * groups and workplaces. Equality covers all ten properties, so rows with identical data compare
 * equal and hash alike.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SupplierInListDTO : IWithIdentity
{
    public SupplierInListDTO()
    {
        Id = 0;
        FiscalName = "";
        BusinessName = "";
        Telephone = "";
        AccountCode = "";
        Cif = "";
        Email = "";
        Address = new AddressDTO();
        GroupsSummary = string.Empty;
        WorkplaceSummary = string.Empty;
    }

    public int Id { get; set; }
    public string FiscalName { get; set; }
    public string Cif { get; set; }
    public string BusinessName { get; set; }
    public string Telephone { get; set; }
    public AddressDTO Address { get; set; }
    public string AccountCode { get; set; }
    public string GroupsSummary { get; set; }
    public string WorkplaceSummary { get; set; }
    public string Email { get; set; }

    protected bool Equals(SupplierInListDTO other)
    {
        // The static string.Equals treats two nulls as equal. Address goes through object.Equals,
        // which gives true for the same reference or two nulls and otherwise calls AddressDTO's
        // Equals. A change to GroupsSummary or WorkplaceSummary alone makes two rows unequal even
        // when Id matches.
        return Id == other.Id && string.Equals(FiscalName, other.FiscalName) && string.Equals(Cif, other.Cif) && string.Equals(BusinessName, other.BusinessName) && string.Equals(Telephone, other.Telephone) && Equals(Address, other.Address) && string.Equals(AccountCode, other.AccountCode) && string.Equals(WorkplaceSummary, other.WorkplaceSummary) && string.Equals(GroupsSummary, other.GroupsSummary) && string.Equals(Email, other.Email);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The runtime types must match exactly, so instances of derived classes never equal this
        // type.
        if (obj.GetType() != GetType()) return false;
        return Equals((SupplierInListDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Mixes the ten properties in the order Equals checks them: each step multiplies by
            // 397 and XORs in the next hash, with null members adding 0, and unchecked lets the
            // product wrap. Any property added here must also be compared in Equals, or equal rows
            // could hash differently.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (FiscalName != null ? FiscalName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (BusinessName != null ? BusinessName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Telephone != null ? Telephone.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (AccountCode != null ? AccountCode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (WorkplaceSummary != null ? WorkplaceSummary.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (GroupsSummary != null ? GroupsSummary.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Email != null ? Email.GetHashCode() : 0);
            return hashCode;
        }
    }
}
