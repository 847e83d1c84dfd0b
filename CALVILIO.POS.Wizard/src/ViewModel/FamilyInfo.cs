/*
 * View-model for a product family that owns its ProductInfo array and keeps each product's Family
 * pointing back to it. Content summarizes the products by name, and equality and hashing are
 * value-based over name, image, colour and the products array reference.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    using System.Drawing;
    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.Common.DBC;

    public class FamilyInfo
    {
        private ProductInfo[] products;

        public FamilyInfo(string majorGroup, string name, string imageIndex, Color backColor, params ProductInfo[] products)
        {
            // Only the name is checked; majorGroup and imageIndex may be null or empty.
            Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío.");

            this.MajorGroup = majorGroup;
            this.Name = name;
            this.ImageIndex = imageIndex;
            this.Products = products;
            this.BackColor = backColor;
        }

        public string MajorGroup { get; set; }

        public string Name { get; set; }

        public string ImageIndex { get; set; }

        public Color BackColor { get; set; }

        public string Content
        {
            get
            {
                // Joins product names with commas and no spaces: products named Cola and Water
                // give "Cola,Water"; an empty array gives an empty string.
                return string.Join(",", this.Products.Select(x => x.Name).ToArray());
            }
        }

        public ProductInfo[] Products
        {
            get
            {
                return this.products;
            }

            set
            {
                // Sets Family on each incoming product and stores the result of ToArray, a new
                // array, rather than the caller's array.
                this.products = value.Each(x => x.Family = this).ToArray();
            }
        }

        public bool Equals(FamilyInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Products go through object.Equals, which for arrays compares references, and
            // MajorGroup is not compared, so it also stays out of GetHashCode.
            return Equals(other.Name, this.Name) && Equals(other.ImageIndex, this.ImageIndex) && other.BackColor.Equals(this.BackColor) && Equals(other.Products, this.Products);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != typeof(FamilyInfo))
            {
                return false;
            }

            return this.Equals((FamilyInfo)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = (this.Name != null ? this.Name.GetHashCode() : 0);
                result = (result * 397) ^ (this.ImageIndex != null ? this.ImageIndex.GetHashCode() : 0);
                result = (result * 397) ^ (this.BackColor.GetHashCode());
                result = (result * 397) ^ (this.Products != null ? this.Products.GetHashCode() : 0);
                return result;
            }
        }
    }
}
