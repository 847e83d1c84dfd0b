/*
 * Immutable loyalty reward created through four factory methods, one per RewardType, each deciding
 * whether an amount or a code is filled. Value may be read only for the cash and rate types and
 * Code only for named discounts and offers; any other read fails a Check.Require precondition.
 * Clone rebuilds the reward through the validating constructor, and equality and hashing cover all
 * five fields.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Loyalty;

namespace CALVILIO.POS.Domain.Loyalty
{
    public class Reward
    {
        private readonly string rewardId;
        private readonly string name;
        private readonly RewardType type;
        private readonly decimal? value;
        private readonly string code;
        /// <summary>
        /// Solo para ser usado por el ORM, no utilizar este constructor para instanciar un descuento.
        /// </summary>
        public Reward() { }

        /// <summary>
        /// Only the factory methods and Clone call this constructor; a null or empty id or name
        /// fails its precondition.
        /// </summary>
        private Reward(string rewardId, string name, RewardType type, decimal? value, string code)
        {
            Check.Require(!string.IsNullOrEmpty(rewardId), "El ID de recompensa no puede ser nulo o vacío.");
            Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");

            this.rewardId = rewardId;
            this.name = name;
            this.type = type;
            this.value = value;
            this.code = code;
        }

        /// <summary>
        /// Cash and rate rewards store the amount in value and leave code null.
        /// </summary>
        public static Reward CashDiscount(string id, string name, decimal cashAmount)
        {
            return new Reward(id, name, RewardType.CashDiscount, cashAmount, null);
        }

        public static Reward DiscountRate(string id, string name, decimal discontRate)
        {
            return new Reward(id, name, RewardType.DiscountRate, discontRate, null);
        }

        /// <summary>
        /// Named discounts and offers store the code and leave value null.
        /// </summary>
        public static Reward NamedDiscount(string id, string name, string discountCode)
        {
            return new Reward(id, name, RewardType.NamedDiscount, null, discountCode);
        }

        public static Reward Offer(string id, string name, string offerCode)
        {
            return new Reward(id, name, RewardType.Offer, null, offerCode);
        }

        public virtual string RewardId
        {
            get { return rewardId; }
        }

        /// <summary>
        /// Nombre de la recompensa.
        /// </summary>
        public virtual string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Indica el tipo de recompensa.
        /// </summary>
        public virtual RewardType Type
        {
            get { return type; }
        }

        /// <summary>
        /// Valor de la recompensa.
        /// </summary>
        /// <remarks>
        /// Se utiliza solo para los tipos <see cref="RewardType.DiscountRate"/> y <see cref="RewardType.CashDiscount"/>.
        /// </remarks>
        public virtual decimal Value
        {
            get
            {
                Check.Require(type == RewardType.DiscountRate || type == RewardType.CashDiscount,
                              "El tipo de recompensa debe ser Descuento en Efectivo o Porcentaje de Descuento");

                // For the two allowed types the factories always set value, so unwrapping succeeds
                // for any reward built by them.
                return value.Value;
            }
        }

        /// <summary>
        /// Código de la recompensa.
        /// </summary>
        /// <remarks>
        /// Se utiliza solo para los tipos <see cref="RewardType.Offer"/> y <see cref="RewardType.NamedDiscount"/>.
        /// </remarks>
        public virtual string Code
        {
            get
            {
                Check.Require(type == RewardType.NamedDiscount || type == RewardType.Offer,
                              "El tipo de recompensa debe ser Descuento Nominal u Oferta");

                return code;
            }
        }

        /// <summary>
        /// Goes back through the validating constructor, so cloning an instance made with the
        /// parameterless constructor fails the precondition on its null id.
        /// </summary>
        public Reward Clone()
        {
            return new Reward(rewardId, name, type, value, code);
        }

        protected bool Equals(Reward other)
        {
            // On decimal?, == is true when both values are null or when both hold equal amounts.
            return string.Equals(rewardId, other.rewardId) && string.Equals(name, other.name) && type == other.type &&
                   value == other.value && string.Equals(code, other.code);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Reward) obj);
        }

        public override int GetHashCode()
        {
            int hashCode = (rewardId != null ? rewardId.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (name != null ? name.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (int) type;
            // GetHashCode on a null decimal? returns 0, so code-based rewards add 0 at this step.
            hashCode = (hashCode*397) ^ (value.GetHashCode());
            hashCode = (hashCode*397) ^ (code != null ? code.GetHashCode() : 0);
            return hashCode;
        }
    }
}
