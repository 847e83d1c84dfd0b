/*
 * Defines a product size with a name and a non-negative priority, both validated on construction
 * and on every set. The shared Null instance stands in for "no size": it has id 0 and an empty
 * name, and its name setter ignores writes.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class Size : LogicalDeletionEntity<Size>
    {
        /// <summary>
        /// Shared placeholder. Other code compares against it to mean no size.
        /// </summary>
        public static readonly Size Null = new NullSize();

        private string name;
        private int priority;

        /// <summary>
        /// Skips validation and is reached by NullSize, whose name is therefore empty without
        /// failing the non-empty rule.
        /// </summary>
        [UsedImplicitly]
        protected Size()
        {
            name = string.Empty;
            priority = 0;
        }

        /// <summary>
        /// The name must be non-empty and the priority 0 or more. The property setters apply the
        /// same rules.
        /// </summary>
        public Size(string name, int priority)
        {
            Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser vacío");
            Check.Require(priority >= 0, "La prioridad no puede ser negativa");

            this.name = name;
            this.priority = priority;
        }

        public virtual string Name
        {
            get { return name; }
            set
            {
                Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser vacío");

                name = value;
            }
        }

        public virtual int Priority
        {
            get { return priority; }
            set
            {
                Check.Require(value >= 0, "La prioridad no puede ser negativa");

                priority = value;
            }
        }

        public override string ToString()
        {
            return $"Talla/{Id}: {Name}";
        }

        /// <summary>
        /// Overrides Id to 0 and keeps Name empty regardless of assignments.
        /// </summary>
        [UsedImplicitly]
        private class NullSize : Size
        {
            public override int Id => 0;

            public override string Name
            {
                get { return ""; }
                set { }
            }
        }
    }
}
