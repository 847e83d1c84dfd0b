/*
 * Immutable snapshot of a supplier's fiscal identity, address, surcharge flag and price-hiding
 * flag. Equality compares all six fields, and the Null instance has Id 0.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse;

using CALVILIO.Common.DBC;

public class SupplierDetails
{
    public static readonly SupplierDetails Null = new NullSupplierDetails();
    /// <summary>
    /// Not readonly, so the nested Null subclass can reset it after the base constructor runs.
    /// </summary>
    private          int                   id;
    private readonly string                cif;
    private readonly string                fiscalName;
    private readonly bool                  applySurcharge;
    private readonly Address               address;
    private readonly bool                 hidePrices;

    private SupplierDetails() { }

    public SupplierDetails(int id, string fiscalName, string cif, Address address, bool applySurcharge, bool hidePrices)
    {
        // Ids must be positive, which is why the Null instance cannot pass 0 directly.
        Check.Require(id > 0, "id debe ser > 0");
        Check.Require(fiscalName != null, "name debe ser != null");
        Check.Require(cif != null, "name debe ser != null");
        Check.Require(address != null, "La dirección no puede ser nula");

        this.id = id;
        this.cif = cif;
        this.fiscalName = fiscalName;
        this.applySurcharge = applySurcharge;
        this.address = address;
        this.hidePrices = hidePrices;
    }

    public int Id
    {
        get { return id; }
    }

    public string Cif
    {
        get { return cif; }
    }

    public string FiscalName
    {
        get { return fiscalName; }
    }

    public bool ApplySurcharge
    {
        get { return applySurcharge; }
    }

    public Address Address
    {
        get { return address; }
    }

    public bool HidePrices
    {
        get { return hidePrices; }
    }

    protected bool Equals(SupplierDetails other)
    {
        // Address is compared with Equals, so its own equality decides. Strings are compared by
        // value.
        return id == other.id && cif == other.cif && fiscalName == other.fiscalName && applySurcharge == other.applySurcharge && Equals(address, other.address) && hidePrices == other.hidePrices;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != this.GetType()) return false;
        return Equals((SupplierDetails) obj);
    }

    public override int GetHashCode()
    {
        // Each step multiplies the running hash by 397 and XORs in the next field. Null strings or
        // a null address contribute 0, which keeps the hash consistent with Equals.
        return ((((((id*397) ^ (cif != null ? cif.GetHashCode() : 0))*397) ^ (fiscalName != null ? fiscalName.GetHashCode() : 0))*397 ^ applySurcharge.GetHashCode())*397 ^ (address != null ? address.GetHashCode() : 0)) * 397 ^ hidePrices.GetHashCode();
    }

    private class NullSupplierDetails : SupplierDetails
    {
        /// <summary>
        /// Passes 1 to satisfy the id check and then sets id to 0. Cif and fiscal name are empty
        /// strings, and the address is a new Address.
        /// </summary>
        public NullSupplierDetails() : base(1, "", "", new Address(), false, false) { this.id = 0; }
    }
}
