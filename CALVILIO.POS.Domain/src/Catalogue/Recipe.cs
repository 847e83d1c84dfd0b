/*
 * Holds a recipe's ingredient lines in a set keyed by product, so each product appears at most
 * once. It also keeps notes and the unit that ProductBase divides by when costing auto recipes.
 * Enumeration follows the HashSet order, not the order in which items were added.
 */
using System.Collections;
using System.Collections.Generic;

using CALVILIO.POS.Domain.Warehouse;

using CALVILIO.Common.Extensions;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class Recipe : IEnumerable<RecipeItem>
    {

        /// <summary>
        /// Because RecipeItem equality uses only the product, this set has at most one line per
        /// product.
        /// </summary>
        private readonly ISet<RecipeItem> items;

        public Recipe()
        {
            items = new HashSet<RecipeItem>();
            Notes = string.Empty;
        }


        public int ItemCount
        {
            get { return items.Count; }
        }

        public string Notes { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public UnitOfMeasurement Unit { get; set; }

        public void Add(Product product, decimal quantity, decimal shrinkRate = 0)
        {
            Add(new RecipeItem(product, quantity, shrinkRate));
        }

        /// <summary>
        /// Adding a line for a product already present replaces the old line. HashSet.Add would
        /// keep the existing equal element, so the old one is removed first, which lets a new
        /// quantity or shrink rate take effect.
        /// </summary>
        public void Add(RecipeItem item)
        {
            if (items.Contains(item))
            {
                items.Remove(item);
            }
            
            items.Add(item);
        }

        public void Remove(Product product)
        {
            // Only the product counts for equality, so the quantity of 10 only has to pass the
            // constructor's "> 0" check.
            items.Remove(new RecipeItem(product, 10, 0));
        }

        public void Remove(RecipeItem item)
        {
            items.Remove(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<RecipeItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }
}
