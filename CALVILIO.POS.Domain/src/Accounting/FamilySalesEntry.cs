/*
 * Holds a family name and a snapshot array of its product sales, copied at construction so later
 * changes to the source do not affect it.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Accounting
{
    public class FamilySalesEntry
    {
        public FamilySalesEntry(string name, IEnumerable<ProductSalesEntry> productSales)
        {
            Name = name;
            ProductSales = productSales.ToArray();
        }

        public string Name { get; private set; }
        public IEnumerable<ProductSalesEntry> ProductSales { get; private set; }
        /// <summary>
        /// Quantity and NetAmount are summed again on each read.
        /// </summary>
        public decimal Quantity => ProductSales.Sum(x => x.Quantity);
        public decimal NetAmount => ProductSales.Sum(x => x.NetAmount);
    }
}
