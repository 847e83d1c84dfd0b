/*
 * A close-out list row with value equality over the id, warehouse id, warehouse name, date and
 * total.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseCloseOutInListDTO : IWithIdentity
{
    public WarehouseCloseOutInListDTO()
    {
        Id = 0;
        WarehouseId = 0;
        WarehouseName = "";
        Date = DateTime.MinValue;
        Total = decimal.Zero;
    }

    public int Id { get; set; }
    public int WarehouseId { get; set; }
    public string WarehouseName { get; set; }
    public DateTime Date { get; set; }
    public decimal Total { get; set; }

    protected bool Equals(WarehouseCloseOutInListDTO other)
    {
        // The static string.Equals treats two null names as equal. The total is compared only when
        // the first four fields already match.
        if (Id == other.Id && WarehouseId == other.WarehouseId &&
            string.Equals(WarehouseName, other.WarehouseName) && Date.Equals(other.Date))
            return Total == other.Total;
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact runtime type match, which keeps the comparison symmetric when
        // subclasses are involved.
        if (obj.GetType() != GetType())
            return false;
        return Equals((WarehouseCloseOutInListDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Unchecked multiply-and-xor, where a null name contributes 0. For example, Id 2 and
            // WarehouseId 4 give 794 ^ 4 = 798, which is multiplied by 397 before the name hash is
            // xored in.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ WarehouseId;
            hashCode = (hashCode * 397) ^ (WarehouseName != null ? WarehouseName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ Date.GetHashCode();
            hashCode = (hashCode * 397) ^ Total.GetHashCode();
            return hashCode;
        }
    }
}
