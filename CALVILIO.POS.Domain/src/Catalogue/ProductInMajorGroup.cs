/*
 * Immutable link from a product id to a major group's id and name, with value equality over all
 * three fields. The constructor rejects zero ids and a null or empty group name, so every instance
 * has both ids set and a name that can be hashed.
 */
using CALVILIO.Common.DBC;
using System;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class ProductInMajorGroup
    {
        private readonly int productId;
        private readonly int majorGroupId;
        private readonly string majorGroupName;

        public ProductInMajorGroup(int productId, int majorGroupId, string majorGroupName)
        {
            // Only zero is rejected here; negative ids pass.
            Check.Require(productId != 0);
            Check.Require(majorGroupId != 0);
            Check.Require(!String.IsNullOrEmpty(majorGroupName));
            this.productId = productId;
            this.majorGroupId = majorGroupId;
            this.majorGroupName = majorGroupName;
        }

        public int ProductId
        {
            get { return productId; }
        }

        public int MajorGroupId
        {
            get { return majorGroupId; }
        }

        public string MajorGroupName
        {
            get { return majorGroupName; }
        }

        public bool Equals(ProductInMajorGroup other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.productId == productId && other.majorGroupId == majorGroupId && Equals(other.majorGroupName, majorGroupName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so subclass instances never compare equal to this type.
            if (obj.GetType() != typeof(ProductInMajorGroup)) return false;
            return Equals((ProductInMajorGroup)obj);
        }

        public override int GetHashCode()
        {
            // Uses wrapping arithmetic. For example, productId 1 and majorGroupId 5 give 397 ^ 5 =
            // 392, which is then multiplied by 397 and XOR-ed with the name's hash.
            unchecked
            {
                int result = productId;
                result = (result * 397) ^ majorGroupId;
                result = (result * 397) ^ majorGroupName.GetHashCode();
                return result;
            }
        }
    }
}
