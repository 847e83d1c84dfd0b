/*
 * Records a named discount as applied to a sale: its id, code, discount mode and an optional
 * authorizer, plus an eight-character authorization code that is generated only when an authorizer
 * is given. Instances are immutable, and equality and hashing cover all five fields. So two
 * discounts built from the same arguments with an authorizer compare equal only if their random
 * codes happen to match. Null stands for "no discount" and cannot be produced by the public
 * constructor, which rejects id 0 and empty codes.
 */
using System.Linq;
using System.Security.Cryptography;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Offers
{
    public class AppliedNamedDiscount
    {
        public static readonly AppliedNamedDiscount Null = new AppliedNamedDiscount();
        private readonly int id;
        private readonly string code;
        private readonly DiscountMode mode;
        private readonly int? authorizerId;
        private readonly string authorizationCode;
        /// <summary>
        /// One generator shared by every instance; CreateAuthorizationCode draws all its characters
        /// from it.
        /// </summary>
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        private AppliedNamedDiscount()
        {
            id = 0;
            code = string.Empty;
            mode = (DiscountMode)(-1);
            authorizerId = null;
            authorizationCode = string.Empty;
        }

        public AppliedNamedDiscount(int id, string code, DiscountMode mode, int? authorizerId)
        {
            Check.Require(id > 0, "El ID del descuento aplicado debe ser mayor que 0");
            Check.Require(!string.IsNullOrEmpty(code), "El código no puede ser nulo o vacío.");
            this.id = id;
            this.code = code;
            this.mode = mode;
            this.authorizerId = authorizerId;
            // Without an authorizer the authorization code stays empty, so for publicly built
            // instances a null AuthorizerId and an empty AuthorizationCode go together.
            authorizationCode = authorizerId.HasValue ? CreateAuthorizationCode() : string.Empty;
        }

        public int Id
        {
            get { return id; }
        }

        public string Code
        {
            get { return code; }
        }

        public DiscountMode Mode
        {
            get { return mode; }
        }

        public int? AuthorizerId
        {
            get { return authorizerId; }
        }

        public string AuthorizationCode
        {
            get { return authorizationCode; }
        }

        /// <summary>
        /// Draws eight indexes from the shared generator, bounded by the 36-character alphabet, and
        /// maps each index to its character. Repeat(0, 8) only sets the count; its zeros are
        /// ignored.
        /// </summary>
        public static string CreateAuthorizationCode()
        {
            const string validChars = "abcdefghijklmnopqrstuvwxyz0123456789";
            return new string(Enumerable.Repeat(0, 8)
                .Select(x => random.Next(0, validChars.Length))
                .Select(x => validChars[x])
                .ToArray());
        }

        protected bool Equals(AppliedNamedDiscount other)
        {
            return id == other.id && code == other.code && mode == other.mode && authorizerId == other.authorizerId && authorizationCode == other.authorizationCode;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((AppliedNamedDiscount)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = id;
                // Multiply-and-xor with 397 mixes each field in turn. Unchecked lets the products
                // wrap on overflow instead of throwing, and a null authorizerId hashes to 0.
                hashCode = (hashCode * 397) ^ (code != null ? code.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)mode;
                hashCode = (hashCode * 397) ^ authorizerId.GetHashCode();
                hashCode = (hashCode * 397) ^ (authorizationCode != null ? authorizationCode.GetHashCode() : 0);
                return hashCode;
            }
        }

        public override string ToString()
        {
            return string.Format("Descuento aplicado/{0} : {1}", id, code);
        }
    }
}
