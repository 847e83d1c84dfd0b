/*
 * Presents a product's base sale format as a product group for direct sale in the POS. Its id and
 * name come from the product, and its style and deleted flag come from the format. The group is
 * always shown in the POS, never in menu configuration, has no tags and counts as belonging to
 * every POS group.
 */
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductForDirectSale : IProductGroup
    {
        private readonly SaleFormat format;

        public ProductForDirectSale(SaleFormat format)
        {
            // Only base formats are accepted. Any other format fails the precondition check.
            Check.Require(format.IsBase, "El formato debe ser base.");
            this.format = format;
        }

        public int Id
        {
            get { return format.Product.Id; }
        }

        public Style Style
        {
            get { return format.Style; }
        }

        public string Name
        {
            get { return format.Product.Name; }
        }

        /// <summary>
        /// Writes through IStylable are ignored, because the name always comes from the product.
        /// </summary>
        string IStylable.Name
        {
            get { return Name; }
            set{}
        }

        public ProductGroupType Type
        {
            get { return ProductGroupType.ProductForDirectSale; }
        }

        public bool ShowInPos
        {
            get { return true; }
        }

        public bool ShowInMenuConfiguration
        {
            get { return false; }
        }

        /// <summary>
        /// Returns a new empty array on each call.
        /// </summary>
        public string[] Tags { get { return new string[0]; } }

        /// <summary>
        /// Returns true for every group id, so the product is available to all POS groups.
        /// </summary>
        public bool ContainsPosGroup(int groupId)
        {
            return true;
        }

        public bool IsDeleted
        {
            get { return format.IsDeleted; }
        }
    }
}
