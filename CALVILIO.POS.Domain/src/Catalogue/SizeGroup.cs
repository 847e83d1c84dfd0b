using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.Common;

namespace CALVILIO.POS.Domain.Catalogue
{
    /// <summary>
    /// A group of sizes that is soft-deleted through DeletionDate; deleting the group also stamps
    /// the same date on every size in it.
    /// </summary>
    public class SizeGroup : LogicalDeletionEntity<SizeGroup>
    {
        /// <summary>
        /// Shared Null object with Id 0, an empty name, no deletion date and no-op setters.
        /// </summary>
        public static readonly SizeGroup Null = new NullSizeGroup();
        private string name;
        private readonly IList<Size> values = new List<Size>();

        #region construction

        public SizeGroup()
        {
        }

        public SizeGroup(string name)
        {
            Check.Require(!String.IsNullOrEmpty(name));
            this.values = new List<Size>();
            this.Name = name;
        }

        #endregion

        #region properties

        public virtual string Name
        {
            get { return name; }
            set
            {
                Check.Require(!String.IsNullOrEmpty(value));
                name = value;
            }
        }

        public override DateTime? DeletionDate
        {
            get { return base.DeletionDate; }
            set
            {
                // values can still be null here when a base constructor sets DeletionDate before
                // the field initializer has run.
                if (values != null)
                {
                    values.ToList().ForEach(x => x.DeletionDate = value);
                }
                base.DeletionDate = value;
            }
        }

        #endregion

        public virtual IList<Size> GetValues()
        {
            return values.ToList();
        }

        /// <summary>
        /// Replaces the size list with newValues while reusing any existing size whose Id matches;
        /// only Name is copied over.
        /// </summary>
        public virtual void SetValues(IEnumerable<Size> newValues)
        {
            // Duplicate size names in newValues fail the precondition before the list is touched.
            Check.Require(
                !newValues
                    .GroupBy(x => x.Name)
                    .Where(x => x.Count() > 1)
                    .Any(), "No puede haber tallas con el mismo nombre dentro del grupo");

            var sizes = values.ToArray();
            values.Clear();
            foreach (var value in newValues)
            {
                Size size = sizes.FirstOrDefault(v => v.Id == value.Id) ?? value;
                size.Name = value.Name;
                values.Add(size);
            }

            // Sizes left out of newValues get a deletion date stamped to the second. Except uses
            // Size equality.
            sizes.Except(newValues).Each(x => x.DeletionDate = SystemTime.NowTruncToSeconds());
        }

        public override string ToString()
        {
            return String.Format("Grupo de Tallas/{0}: {1}", Id, Name);
        }

        #region Nested type: NullSizeGroup

        private class NullSizeGroup : SizeGroup
        {
            public override int Id
            {
                get { return 0; }
            }

            public override string Name
            {
                get { return ""; }
                set { }
            }

            public override bool IsDeleted
            {
                get { return false; }
            }

            public override DateTime? DeletionDate
            {
                get { return null; }
                set { }
            }

            public override void SetValues(IEnumerable<Size> newValues)
            {
            }
        }

        #endregion

    }
}
