/*
 * Describes a scale counter: a named, logically deletable entity tied to a workplace. It carries
 * grid sizes for its key tables, a key set and a section set, both held in hash sets. The Set
 * methods replace a set's whole contents, and the ScaleKey and ScaleSection equality decides which
 * entries count as duplicates. GetKeyCode turns a row and column into a 1-based number, and
 * GetKeyAt finds the key placed at a given table cell.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.ScaleSystem
{
    public class ScaleCounter : LogicalDeletionEntity<ScaleCounter>
    {
        private readonly ISet<ScaleKey> keys;
        private readonly ISet<ScaleSection> sections;

        private Workplace workplace;

        /// <summary>
        /// Starts with the null-object category and price list and empty sets, so these are never
        /// null on an instance.
        /// </summary>
        protected ScaleCounter()
        {
            Category = Category.Null;
            PriceList = PriceList.Null;
            keys = new HashSet<ScaleKey>();
            sections = new HashSet<ScaleSection>();
        }

        /// <summary>
        /// Unlike the Workplace setter, this constructor does not check workplace for null.
        /// </summary>
        public ScaleCounter(string name, Workplace workplace)
            : this()
        {
            Name = name;
            this.workplace = workplace;
        }

        public virtual int Number { get; set; }

        public virtual string Name { get; set; }

        public virtual int KeyTables { get; set; }

        public virtual int KeyTableRows { get; set; }

        public virtual int KeyTableColumns { get; set; }

        public virtual int ScaleCount { get; set; }

        public virtual Category Category { get; set; }

        public virtual PriceList PriceList { get; set; }

        public virtual Workplace Workplace
        {
            get { return workplace; }
            set
            {
                Check.Require(value != null, "El valor no puede ser nulo");
                workplace = value;
            }
        }

        public virtual IEnumerable<ScaleKey> Keys
        {
            get { return keys; }
        }

        /// <summary>
        /// Clears the set first and then adds the given keys, so the result holds only the new
        /// keys, with equal keys collapsed into one.
        /// </summary>
        public virtual void SetKeys(IEnumerable<ScaleKey> keys)
        {
            this.keys.Clear();
            this.keys.AddAll(keys.ToArray());
        }

        public virtual IEnumerable<ScaleSection> Sections
        {
            get { return sections; }
        }

        public virtual void SetSections(IEnumerable<ScaleSection> sections)
        {
            this.sections.Clear();
            this.sections.AddAll(sections.ToArray());
        }

        /// <summary>
        /// Numbers cells row by row, starting at 1 and ignoring the table. For example, with
        /// KeyTableColumns = 4, row 2 and column 3 give 2*4+3+1 = 12.
        /// </summary>
        public virtual int GetKeyCode(int row, int column)
        {
            return row * KeyTableColumns + column + 1;
        }

        /// <summary>
        /// Takes the first key whose table, row and column all match. If no key matches,
        /// FirstOrDefault yields null for the Maybe.
        /// </summary>
        public virtual Maybe<ScaleKey> GetKeyAt(int table, int row, int column)
        {
            return Keys.FirstOrDefault(x => x.Table == table && x.Row == row && x.Column == column);
        }

        public override string ToString()
        {
            return $"Mostrador de Balanzas/{Id} - {Name}";
        }
    }
}
