/*
 * Represents one named counting pass of an inventory, holding the quantities counted per stocked
 * product.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class InventoryCount : Entity<InventoryCount>
    {
        readonly IList<InventoryCountLine> lines; 

        public virtual string Name { get; set; }

        public InventoryCount()
        {
            Name = string.Empty;
            lines = new List<InventoryCountLine>();
        }

        /// <summary>
        /// Requires a non-empty name. The parameterless constructor leaves the name empty.
        /// </summary>
        public InventoryCount(string name) : this()
        {
            Check.Require(!string.IsNullOrEmpty(name), "El nombre del conteo no puede ser vacío.");
            Name = name;
        }

        /// <summary>
        /// Always appends a new line, even for a product already counted. Duplicates are summed
        /// later when inventory lines are built.
        /// </summary>
        public virtual void AddLine(StockedProduct product, decimal quantity)
        {
            var line = new InventoryCountLine(product, quantity);
            lines.Add(line);
        }

        /// <summary>
        /// Replaces all lines with the given array.
        /// </summary>
        public virtual void SetLines(InventoryCountLine[] newLines) 
        { 
            lines.Clear();
            newLines.Each(lines.Add); 
        }

        public virtual void ClearLines()
        {
            lines.Clear();
        }

        public IEnumerable<InventoryCountLine> Lines { get { return lines.AsEnumerable(); } }

        public override string ToString() { return string.Format("Conteo/{0} {1}", Id, Name); }
    }
}
