/*
 * Links a catalogue family to a section string. Both values are required by the public
 * constructor. Equality and a null-tolerant hash over family and section let a scale counter's
 * hash set hold each pair only once.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.ScaleSystem
{
    public class ScaleSection
    {
        internal ScaleSection()
        {
        }

        public ScaleSection(Family family, string section)
        {
            Check.Require(family != null, "La familia no puede ser nula.");
            Check.Require(section != null, "La sección no puede ser nula.");
            Family = family;
            Section = section;
        }

        public virtual Family Family { get; private set; }
        public virtual string Section { get; private set; }

        /// <summary>
        /// Compares the family with object.Equals and the section by ordinal string equality.
        /// </summary>
        protected bool Equals(ScaleSection other)
        {
            return Equals(Family, other.Family) && string.Equals(Section, other.Section);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ScaleSection) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Substitutes 0 for a null family or section, since the internal constructor can
                // leave both null.
                return ((Family != null ? Family.GetHashCode() : 0)*397) ^ (Section != null ? Section.GetHashCode() : 0);
            }
        }
    }
}
