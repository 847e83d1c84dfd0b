using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

/// <summary>
/// Holds a purchased product with its VAT id and rate, surcharge rate, unit, supplier reference,
/// color and size, and gives it value equality. Equals compares the scalar fields directly and the
/// nested Unit, Color and Size through object.Equals. Because of that, how nested objects compare
/// depends on those types' own Equals. GetHashCode combines the same fields, so equal objects hash
/// alike as long as the nested types keep their Equals and GetHashCode in step.
/// </summary>
public class PurchasedProductDTO
{
    public PurchasedProductDTO()
    {
        this.Id = 0;
        this.Name = "";
        this.VatId = 0;
        this.VatRate = decimal.Zero;
        this.SurchargeRate = decimal.Zero;
        this.Unit = new UnitOfMeasurementDTO();
        this.SupplierReference = string.Empty;
        this.Color = new ColorDTO();
        this.Size = new SizeDTO();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int VatId { get; set; }
    public decimal VatRate { get; set; }
    public UnitOfMeasurementDTO Unit { get; set; }
    public decimal SurchargeRate { get; set; }
    public string? SupplierReference { get; set; }
    public ColorDTO Color { get; set; }
    public SizeDTO Size { get; set; }

    protected bool Equals(PurchasedProductDTO other)
    {
        return this.Id == other.Id &&
               string.Equals(this.Name, other.Name) &&
               this.VatId == other.VatId &&
               this.VatRate == other.VatRate &&
               object.Equals(this.Unit, other.Unit) &&
               this.SurchargeRate == other.SurchargeRate &&
               this.SupplierReference == other.SupplierReference &&
               object.Equals(this.Color, other.Color) &&
               object.Equals(this.Size, other.Size);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact type check means a derived-class instance never equals a base instance.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((PurchasedProductDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The fields are mixed in the same order as Equals compares them, and each null
            // reference adds 0; overflow from the repeated multiply by 397 wraps inside unchecked.
            int hashCode = this.Id;
            hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this.VatId;
            hashCode = (hashCode * 397) ^ this.VatRate.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.Unit != null ? this.Unit.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this.SurchargeRate.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.SupplierReference != null ? this.SupplierReference.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.Color != null ? this.Color.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.Size != null ? this.Size.GetHashCode() : 0);
            return hashCode;
        }
    }
}
