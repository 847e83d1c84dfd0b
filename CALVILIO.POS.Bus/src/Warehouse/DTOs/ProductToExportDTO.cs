/*
 * Holds one product row for export, with value equality over all ten properties. Equals compares
 * each field, and GetHashCode mixes the same fields, so two rows with equal data count as one in
 * hashed collections or duplicate removal. The properties are mutable, so changing one after the
 * object is placed in a hashed collection changes its hash and the collection can no longer find
 * it.
 */
using System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductToExportDTO
{
    public ProductToExportDTO()
    {
        this.Id = 0;
        this.Name = "";
        this.Family = "";
        this.Barcode = "";
        this.CurrentStock = decimal.Zero;
        this.Location = "";
        this.Unit = "";
        this.CostPrice = decimal.Zero;
        this.SizeId = 0;
        this.ColorId = 0;
    }

    /// <summary>
    /// Parameter order is id, name, sizeId, colorId, family, barcode, location, currentStock,
    /// costPrice, unit, which differs from the property order, so positional callers must match it.
    /// </summary>
    public ProductToExportDTO(int id, string name, int sizeId, int colorId, string family, string barcode, string location, decimal currentStock, decimal costPrice, string unit)
    {
        this.Id = id;
        this.Name = name;
        this.Family = family;
        this.Barcode = barcode;
        this.CurrentStock = currentStock;
        this.Location = location;
        this.ColorId = colorId;
        this.SizeId = sizeId;
        this.CostPrice = costPrice;
        this.Unit = unit;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Family { get; set; }
    public string Barcode { get; set; }
    public decimal CurrentStock { get; set; }
    public string Location { get; set; }
    public string Unit { get; set; }
    public decimal CostPrice { get; set; }
    public int SizeId { get; set; }
    public int ColorId { get; set; }

    /// <summary>
    /// Static string.Equals is ordinal and accepts null on either side, where null equals only
    /// null; decimal == compares numeric value, so 5.0m equals 5.00m.
    /// </summary>
    protected bool Equals(ProductToExportDTO other)
    {
        return this.Id == other.Id &&
               string.Equals(this.Name, other.Name) &&
               string.Equals(this.Family, other.Family) &&
               string.Equals(this.Barcode, other.Barcode) &&
               this.CurrentStock == other.CurrentStock &&
               string.Equals(this.Location, other.Location) &&
               string.Equals(this.Unit, other.Unit) &&
               this.CostPrice == other.CostPrice &&
               this.SizeId == other.SizeId &&
               this.ColorId == other.ColorId;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The exact type check means an instance of a derived class never equals a base instance,
        // even when all fields match.
        if (obj.GetType() != this.GetType())
            return false;
        return this.Equals((ProductToExportDTO)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing when
        // the project is built with checked arithmetic.
        unchecked
        {
            // Each step multiplies the running value by 397 and XORs in the next field; for
            // example Id 2 gives 794 before Name's hash is mixed in. Null strings add 0, and
            // decimal hashes agree for 5.0m and 5.00m, which stays in line with Equals.
            int hashCode = this.Id;
            hashCode = (hashCode * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.Family != null ? this.Family.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.Barcode != null ? this.Barcode.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this.CurrentStock.GetHashCode();
            hashCode = (hashCode * 397) ^ (this.Location != null ? this.Location.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (this.Unit != null ? this.Unit.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this.CostPrice.GetHashCode();
            hashCode = (hashCode * 397) ^ this.SizeId;
            hashCode = (hashCode * 397) ^ this.ColorId;
            return hashCode;
        }
    }
}
