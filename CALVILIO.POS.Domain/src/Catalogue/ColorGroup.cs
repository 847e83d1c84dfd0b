/*
 * A named group of Color values with logical deletion. SetValues replaces the list, reuses an
 * existing Color instance when an incoming one has the same Id, and stamps the dropped ones as
 * deleted with the current time truncated to seconds. Setting the group's DeletionDate pushes the
 * same date onto every color it holds. Null is a shared group whose overrides ignore writes and
 * report Id 0, an empty name and no deletion.
 */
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
    public class ColorGroup : LogicalDeletionEntity<ColorGroup>
    {
        public static readonly ColorGroup Null = new NullColorGroup();
        private string name;
        private readonly IList<Color> values = new List<Color>();

        #region construction

        public ColorGroup()
        {
        }

        public ColorGroup(string name)
        {
            Check.Require(!String.IsNullOrEmpty(name));
            this.values = new List<Color>();
            // Goes through the Name setter, so the constructor and later renames apply the same
            // non-empty rule.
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
                // When values is null, only the group's own date is set.
                if (values != null)
                {
                    // Each color gets the same value, including null, which clears their dates
                    // together with the group's.
                    values.ToList().ForEach(x => x.DeletionDate = value);
                }
                base.DeletionDate = value;
            }
        }

        #endregion

        public virtual IList<Color> GetValues()
        {
            // Returns a copy, so changing the result does not alter the group; SetValues is the
            // way to change it.
            return values.ToList();
        }

        public virtual void SetValues(IEnumerable<Color> newValues)
        {
            // GroupBy compares names exactly, so "Red" and "red" count as different; two incoming
            // colors with the same name are rejected before the list is touched.
            Check.Require(
                !newValues
                    .GroupBy(x => x.Name)
                    .Where(x => x.Count() > 1)
                    .Any(), "No puede haber colores con el mismo nombre dentro del grupo");

            var colors = values.ToArray();
            values.Clear();
            foreach (var value in newValues)
            {
                // A match by Id keeps the existing instance and overwrites its name, value and
                // priority from the incoming one; with no match the incoming Color itself is
                // added, in the order of newValues.
                Color color = colors.FirstOrDefault(v => v.Id == value.Id) ?? value;
                color.Name = value.Name;
                color.Value = value.Value;
                color.Priority = value.Priority;
                values.Add(color);
            }

            // Old colors that Except does not find in newValues, under Color's own equality, get a
            // deletion date; Clear has already taken them out of the list.
            colors.Except(newValues).Each(x => x.DeletionDate = SystemTime.NowTruncToSeconds());
        }

        public override string ToString()
        {
            return String.Format("Grupo de Colores/{0}: {1}", Id, Name);
        }

        #region Nested type: NullColorGroup

        /// <summary>
        /// Null object: writes to Name, DeletionDate and SetValues are ignored, so the shared
        /// instance never changes.
        /// </summary>
        private class NullColorGroup : ColorGroup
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

            public override void SetValues(IEnumerable<Color> newValues)
            {
            }
        }

        #endregion

    }
}
