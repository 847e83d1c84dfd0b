/*
 * Immutable value holding a size and a color, each as an id and a name, with equality over all
 * four fields. The parameterless constructor gives ids 0 and empty names, which pass the same
 * checks as the full constructor.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class ProductAttributes
    {
        private readonly int sizeId;
        private readonly string sizeName;
        private readonly int colorId;
        private readonly string colorName;

        public ProductAttributes() : this(0, string.Empty, 0, string.Empty)
        {
        }

        /// <summary>
        /// Ids may be zero but not negative; names may be empty but not null, which GetHashCode
        /// relies on when it hashes them.
        /// </summary>
        public ProductAttributes(int sizeId, string sizeName, int colorId, string colorName)
        {
            Check.Require(sizeId >= 0);
            Check.Require(colorId >= 0);
            Check.Require(sizeName != null);
            Check.Require(colorName != null);
            this.sizeId = sizeId;
            this.sizeName = sizeName;
            this.colorId = colorId;
            this.colorName = colorName;
        }

        public int SizeId
        {
            get { return sizeId; }
        }

        public string SizeName
        {
            get { return sizeName; }
        }

        public int ColorId
        {
            get { return colorId; }
        }

        public string ColorName
        {
            get { return colorName; }
        }

        public bool Equals(ProductAttributes other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.sizeId == sizeId && Equals(other.sizeName, sizeName) && other.colorId == colorId &&
                   Equals(other.colorName, colorName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means an instance of a subclass is never equal to a plain
            // ProductAttributes.
            if (obj.GetType() != typeof (ProductAttributes)) return false;
            return Equals((ProductAttributes) obj);
        }

        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing. Each field is mixed in by multiplying the
            // running value by 397 and XOR-ing the next field; for example, sizeId 2 gives 794
            // before the size name's hash is XOR-ed in.
            unchecked
            {
                int result = sizeId;
                result = (result*397) ^ sizeName.GetHashCode();
                result = (result*397) ^ colorId;
                result = (result*397) ^ colorName.GetHashCode();
                return result;
            }
        }
    }
}
