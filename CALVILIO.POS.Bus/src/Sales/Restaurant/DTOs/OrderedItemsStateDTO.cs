/*
 * Holds a preparation order's id and name and two request flags, with value equality over all four
 * fields. Equals(object) accepts only this exact type and hands off to the typed Equals, and
 * GetHashCode mixes the same four fields, so equal objects hash alike.
 */
using System.Diagnostics.CodeAnalysis;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class OrderedItemsStateDTO
{
    public OrderedItemsStateDTO()
    {
        PreparationOrderId = 0;
        Name = String.Empty;
        HasBeenRequested = false;
        CanBeRequested = false;
    }

    public int PreparationOrderId { get; set; }
    public string Name { get; set; }
    public bool HasBeenRequested { get; set; }
    public bool CanBeRequested { get; set; }

    public bool Equals(OrderedItemsStateDTO other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        return other.PreparationOrderId == PreparationOrderId &&
               Object.Equals(other.Name, Name) &&
               other.HasBeenRequested.Equals(HasBeenRequested) &&
               other.CanBeRequested.Equals(CanBeRequested);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type check means a subclass instance never equals a base instance, even when
        // all four fields match.
        if (obj.GetType() != typeof(OrderedItemsStateDTO))
            return false;
        return Equals((OrderedItemsStateDTO)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = PreparationOrderId;
            // A null Name adds 0, which matches Object.Equals treating two null names as equal.
            hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ HasBeenRequested.GetHashCode();
            hashCode = (hashCode * 397) ^ CanBeRequested.GetHashCode();
            return hashCode;
        }
    }
}
