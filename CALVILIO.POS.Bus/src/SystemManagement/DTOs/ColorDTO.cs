using System;
using System.Drawing;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Named colour with a priority, with value equality for editing screens.
    /// </summary>
    public class ColorDTO
    {
        public ColorDTO()
        {
            Id = 0;
            Name = string.Empty;
            // Color is a struct, so Value is never null and needs no null check in Equals or
            // GetHashCode.
            Value = Color.White;
            Priority = 0;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public Color Value { get; set; }
        public int Priority { get; set; }

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="other">Other.</param>
        /// <returns>True or false.</returns>
        protected bool Equals(ColorDTO other)
        {
            // Color.Equals also compares the known-colour name and state, not just ARGB.
            // Color.White therefore differs from Color.FromArgb(255, 255, 255, 255) even though
            // the pixels match.
            if (Id == other.Id && Name == other.Name && Value.Equals(other.Value) &&
                Priority == other.Priority)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <remarks>
        /// It’s important to override <see cref="Equals(object, object)"/> since that’s what’s going to be
        /// used when (for instance) your entities are stored in a <see cref="List{T}"/>. If we hadn’t overridden
        /// Equals() then a List would only match if given the SAME ColorDTO instance, whereas now
        /// it will match any instance which contains the same values as another.
        /// </remarks>
        ///
        /// <param name="obj">Another object to compare to.</param>
        ///
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are the same type and represent the same value;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact type check keeps Equals symmetric across subclasses.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ColorDTO)obj);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow int. The unchecked block makes it wrap instead of
            // throwing.
            unchecked
            {
                // For example, Id 2 with a null Name gives (2 * 397) ^ 0 = 794 before Value and
                // Priority are mixed in.
                var hashCode = Id;
                hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Value.GetHashCode();
                hashCode = (hashCode*397) ^ Priority;
                return hashCode;
            }
        }
    }
}
