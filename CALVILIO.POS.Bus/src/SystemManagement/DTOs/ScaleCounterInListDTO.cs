/*
 * Describes one scale counter row in a list: identity, name, counter number, scale count and
 * assigned workplace text. Equality covers all five properties, so two rows with the same data
 * compare equal and hash alike.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ScaleCounterInListDTO : IWithIdentity
{

    public ScaleCounterInListDTO()
    {
        Id = 0;
        Name = "";
        CounterNumber = 0;
        ScaleCount = 0;
        AssignedWorkplace = "";
    }
    public int Id { get; set; }
    public string Name { get; set; }
    public int CounterNumber { get; set; }
    public int ScaleCount { get; set; }
    public string AssignedWorkplace { get; set; }

    protected bool Equals(ScaleCounterInListDTO other)
    {
        // The static string.Equals is used here, so two null names or two null workplaces count as
        // equal instead of throwing.
        return Id == other.Id && string.Equals(Name, other.Name) && CounterNumber == other.CounterNumber && ScaleCount == other.ScaleCount && string.Equals(AssignedWorkplace, other.AssignedWorkplace);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The runtime types must match exactly, so an instance of a derived class never equals a
        // base instance, even with the same values.
        if (obj.GetType() != GetType()) return false;
        return Equals((ScaleCounterInListDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The hash mixes every property that Equals compares: each step multiplies by 397 and
            // XORs in the next value. Null strings add 0, and unchecked lets the product wrap on
            // overflow.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ CounterNumber;
            hashCode = (hashCode * 397) ^ ScaleCount;
            hashCode = (hashCode * 397) ^ (AssignedWorkplace != null ? AssignedWorkplace.GetHashCode() : 0);
            return hashCode;
        }
    }
}
