/*
 * Defines a named discount: a code, a rate-or-cash amount, a type, a mode, a style and a required
 * custom permission. It also lists which POS groups may use the discount. A new discount is valid
 * for all POS groups and needs no authorization, authorization document or authorizer
 * authentication until those values are changed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Security
{
    public class NamedDiscount : Entity<NamedDiscount>, IAssignableToPosGroups, IStylable
    {
        private readonly ISet<PosGroup> validPosGroups;

        internal NamedDiscount()
        {
        }

        /// <summary>
        /// Name, code and permission must be non-null, and the style is built from the name.
        /// </summary>
        public NamedDiscount(string name, string code, decimal rateOrCash, CustomPermission permission, NamedDiscountType type, DiscountMode mode)
        {
            Check.Require(name != null, "El nombre no puede ser nulo.");
            Check.Require(code != null, "El código no puede ser nulo.");
            Check.Require(permission != null, "El permiso no puede ser nulo");

            Name = name;
            Permission = permission;
            RateOrCash = rateOrCash;
            Type = type;
            Code = code;
            Mode = mode;
            // The group set is created empty while ValidForAllPosGroups is set to true. The flag
            // and the set are kept separately, and nothing here ties one to the other.
            Style = new Style(name);
            validPosGroups = new HashSet<PosGroup>();
            ValidForAllPosGroups = true;
            RequiresAuthorization = false;
            PrintAuthorizationDocument = false;
            RequiresAuthorizerAuthentication = false;
        }

        public virtual string Name { get; set; }
        public virtual CustomPermission Permission { get; set; }
        public virtual decimal RateOrCash { get; set; }
        public virtual NamedDiscountType Type { get; set; }
        public virtual DiscountMode Mode { get; set; }
        public virtual string Code { get; set; }
        public virtual Style Style { get; internal set; }
        public virtual bool RequiresAuthorization { get; set; }
        public virtual bool PrintAuthorizationDocument { get; set; }
        public virtual bool RequiresAuthorizerAuthentication { get; set; }

        public virtual IEnumerable<PosGroup> ValidPosGroups
        {
            get { return validPosGroups.AsEnumerable(); }
        }

        public virtual bool ValidForAllPosGroups { get; set; }

        /// <summary>
        /// Call this before AddPosGroups to replace the groups rather than add to them.
        /// </summary>
        public void ClearPosGroups()
        {
            validPosGroups.Clear();
        }

        /// <summary>
        /// Adds to the existing groups, and groups already present are not added twice.
        /// </summary>
        public void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            validPosGroups.AddAll(groups.ToList());
        }

        public override string ToString()
        {
            return string.Format("Descuento/{0}: {1}", Id, Name);
        }
    }
}
