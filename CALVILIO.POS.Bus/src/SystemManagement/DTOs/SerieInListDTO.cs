/*
 * Describes one document series row in a list. Two rows are treated as equal when their Id values
 * match, whatever their other properties hold.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SerieInListDTO : IWithIdentity
{
    public SerieInListDTO()
    {
        Id = 0;
        Name = "";
        Type = 0;
        NextNumber = 0;
        IsInUse = false;
        AssignedWorkplaceOrWarehouse = string.Empty;
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public int NextNumber { get; set; }

    public bool IsInUse { get; set; }

    public string AssignedWorkplaceOrWarehouse { get; set; }

    public DocumentType Type { get; set; }

    /// <summary>
    /// Only Id is compared, so two rows with Id 5 are equal even if Name or NextNumber differ; a
    /// null argument returns false.
    /// </summary>
    public bool Equals(SerieInListDTO other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return other.Id == Id;
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The check is against the fixed type SerieInListDTO, so an instance of a derived class
        // never equals one.
        if (obj.GetType() != typeof(SerieInListDTO)) return false;
        return Equals((SerieInListDTO)obj);
    }

    public override int GetHashCode()
    {
        // The hash is the Id alone, matching Equals, so equal rows always share a hash.
        return Id;
    }
}
