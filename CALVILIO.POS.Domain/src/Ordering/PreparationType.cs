/*
 * Names a kind of preparation. The name must be non-empty when set through the property, and a
 * shared null object always reports an empty name and ignores assignments.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Ordering
{
    public class PreparationType : LogicalDeletionEntity<PreparationType>
    {
        private string name;

        public PreparationType()
        {
            // Assigns the field directly and skips the setter's check, so a parameterless instance
            // starts with an empty name.
            name = string.Empty;
        }
        public PreparationType(string name)
        {
            // Goes through the property, so a null or empty name fails the check.
            Name = name;
        }

        public virtual string Name
        {
            get { return name; }
            set
            {
                CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(value), "El valor no puede ser nulo o vacío");
                name = value;
            }
        }

        public override string ToString()
        {
            return string.Format("Tipo de Preparación/{0}: {1}", Id, Name);
        }

        public static readonly PreparationType Null = new NullPreparationType();
        class NullPreparationType : PreparationType
        {
            public override string Name
            {
                get { return string.Empty; } 
                set {}
            }
        }
    }
}
