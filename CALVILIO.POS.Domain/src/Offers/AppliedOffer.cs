/*
 * Immutable reference to an offer applied to a ticket, identified by its id and code, with value
 * equality over both fields and a Null instance for "no offer".
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Offers
{
    public class AppliedOffer
    {
        /// <summary>
        /// The sentinel has id 0 and an empty code, values the public constructor rejects, so it
        /// never equals a publicly built applied offer.
        /// </summary>
        public static readonly AppliedOffer Null = new AppliedOffer();

        private AppliedOffer()
        {
            id = 0;
            code = string.Empty;
        }

        public AppliedOffer(int offerId, string offerCode)
        {
            Check.Require(offerId > 0, "El ID de la oferta aplicada debe ser mayor que 0");
            Check.Require(!string.IsNullOrEmpty(offerCode), "El código de la oferta no puede ser nulo o vacío");
            id = offerId;
            code = offerCode;
        }

        private readonly int id;
        private readonly string code;

        public int Id
        {
            get { return id; }
        }

        public string Code
        {
            get { return code; }
        }

        protected bool Equals(AppliedOffer other)
        {
            return id == other.id && string.Equals(code, other.code);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a plain
            // AppliedOffer even with the same id and code.
            if (obj.GetType() != GetType()) return false;
            return Equals((AppliedOffer)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (id*397) ^ (code != null ? code.GetHashCode() : 0);
            }
        }

        public override string ToString()
        {
            return string.Format("Promoción aplicada/{0} : {1}", id, code);
        }
    }
}
