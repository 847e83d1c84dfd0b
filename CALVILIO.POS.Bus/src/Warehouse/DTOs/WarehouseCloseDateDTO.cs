/*
 * Pairs a warehouse id with a close date and compares instances by both values.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class WarehouseCloseDateDTO
{
    public WarehouseCloseDateDTO()
    {
        WarehouseId = 0;
        Date = DateTime.MinValue;
    }

    public int WarehouseId { get; set; }
    public DateTime Date { get; set; }

    protected bool Equals(WarehouseCloseDateDTO other)
    {
        // DateTime.Equals compares ticks only, so two dates with the same ticks but a different
        // Kind count as equal.
        if (WarehouseId == other.WarehouseId)
            return Date.Equals(other.Date);
        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((WarehouseCloseDateDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // For example, WarehouseId 3 gives 1191, which is then xored with the date's hash.
            return (WarehouseId * 397) ^ Date.GetHashCode();
        }
    }
}
