/*
 * Describes an addin role with name, style, min and max addin counts and two enum modes; identity
 * rests on Id alone.
 */
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

#pragma warning disable // Disable all warnings

public class AddinRoleDTO : IStylableDTO
{
    public int Id {get; set; }
    public string Name { get; set; }
    public StyleDTO Style { get; set; }

    public int MinAddins { get; set; }

    public int MaxAddins { get; set; }

    public UsePreparationType UsePreparationType { get; set; }

    public AddinRoleAdditionMode AdditionMode { get; set; }

    public AddinRoleDTO()
    {
        Id = 0;
        Name = string.Empty;
        Style = new StyleDTO();
        MinAddins = 0;
        MaxAddins = 0;
        UsePreparationType = UsePreparationType.FromMain;
        AdditionMode = AddinRoleAdditionMode.UseSameAddinForAll;
    }

    /// <summary>
    /// Only Id is compared, so two roles with Id 5 but different names or limits are equal.
    /// </summary>
    protected bool Equals(AddinRoleDTO other)
    {
        return Id == other.Id;
    }

    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact runtime types must match, so a subclass instance never equals a base AddinRoleDTO.
        if (obj.GetType() != this.GetType()) return false;
        return Equals((AddinRoleDTO) obj);
    }

    /// <summary>
    /// The hash is the Id itself, matching Equals; every role left at the default Id 0 shares one
    /// hash and compares equal.
    /// </summary>
    public override int GetHashCode()
    {
        return Id;
    }
}
