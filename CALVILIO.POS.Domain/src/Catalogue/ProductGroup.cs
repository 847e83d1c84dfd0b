/*
 * Base for groups of products that can be shown in the POS or in menu configuration. Each concrete
 * group supplies its tags, its type and the POS-group membership test, while this base keeps the
 * name and display style.
 */
using CALVILIO.POS.Domain.Events;

using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Extensions;

namespace CALVILIO.POS.Domain.Catalogue
{
    public abstract class ProductGroup<T> : LogicalDeletionEntity<T>, IProductGroup where T : Entity<T>
    {
        private string name;
        private Style style;

        protected ProductGroup() : this(string.Empty)
        {
        }

        protected ProductGroup(string name)
        {
            // The style is created from the name exactly as given, before the setter strips
            // commas, so a name like "a,b" is stored as "ab" while the style is built from "a,b".
            Check.Require(name != null, "El nombre no puede ser nulo");
            Name = name;
            this.style = new Style(name);
        }

        public virtual bool ShowInPos { get; set; }

        public virtual bool ShowInMenuConfiguration { get; set; }

        public virtual string Name
        {
            get { return name; }
            // Strips every comma from the name. Replace is called on the value, so assigning null
            // throws.
            set { name = value.Replace(",", ""); }
        }

        public virtual Style Style
        {
            get { return style; }
            protected internal set { this.style = value; }
        }

        public abstract string[] Tags { get; }

        public abstract ProductGroupType Type { get; }

        public abstract bool ContainsPosGroup(int posGroupId);
    }
}
