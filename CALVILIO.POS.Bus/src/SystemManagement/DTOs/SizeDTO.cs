/*
 * Describes a size by name and priority. Equality covers Id, Name and Priority.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SizeDTO
{

    public SizeDTO()
    {
        Id = 0;
        Name = string.Empty;
        Priority = 0;
    }
    public int Id { get; set; }
    public string Name { get; set; }
    public int Priority { get; set; }

    protected bool Equals(SizeDTO other)
    {
        // The == operator on strings compares their contents, and two null names count as equal.
        return Id == other.Id && Name == other.Name && Priority == other.Priority;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((SizeDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Example: Id 2, Name null and Priority 5 give 2, then 2*397 ^ 0 = 794, then 794*397 ^
            // 5 = 315218 ^ 5 = 315223.
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ Priority;
            return hashCode;
        }
    }
}
