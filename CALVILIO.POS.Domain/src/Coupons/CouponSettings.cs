/*
 * Holds the shared configuration for one kind of coupon: its name, a required print template, the
 * sale formats that create and consume it, an optional validity length in days and the POS groups
 * where it applies. Coupon.CreateFor derives each coupon's last valid day from DurationInDays.
 * CouponPrintData reads the name, products and template from here.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Coupons
{
    public class CouponSettings : LogicalDeletionEntity<CouponSettings>, IAssignableToPosGroups
    {
        private string name;
        private SaleFormat createdBy;
        private SaleFormat consumedBy;
        private int? durationInDays;
        private CouponPrintTemplate printTemplate;
        private readonly ISet<PosGroup> validPosGroups;

        /// <summary>
        /// Starts with no explicit groups and ValidForAllPosGroups set, so a new configuration
        /// applies everywhere until the flag is cleared.
        /// </summary>
        public CouponSettings()
        {
            validPosGroups = new HashSet<PosGroup>();
            ValidForAllPosGroups = true;
        }

        public CouponSettings(string name, CouponPrintTemplate printTemplate, SaleFormat createdBy = null, SaleFormat consumedBy = null, int? durationInDays = null) : this()
        {
            Check.Require(!string.IsNullOrEmpty(name), "name != null");
            Check.Require(printTemplate != null, "printTemplate != null");

            this.name = name;
            this.createdBy = createdBy;
            this.consumedBy = consumedBy;
            this.printTemplate = printTemplate;
            // Assigned through the property so that constructor input gets the same
            // positive-or-null check. A value of 0 or -1 is rejected, while 1 means the coupon is
            // valid only on its day of issue.
            DurationInDays = durationInDays;
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual CouponPrintTemplate PrintTemplate
        {
            get { return printTemplate; }
            set
            {
                Check.Require(value != null, "El valor no puede ser nulo");
                printTemplate = value;
            }
        }

        public virtual SaleFormat CreatedBy
        {
            get { return createdBy; }
            set { createdBy = value; }
        }

        public virtual SaleFormat ConsumedBy
        {
            get { return consumedBy; }
            set { consumedBy = value; }
        }

        public virtual int? DurationInDays
        {
            get { return durationInDays; }
            set
            {
                Check.Require(value == null || value.Value > 0, "durationInDays debe ser null o mayor que cero");
                durationInDays = value;
            }
        }

        public virtual IEnumerable<PosGroup> ValidPosGroups
        {
            get { return validPosGroups.AsEnumerable(); }
        }

        public virtual void ClearPosGroups()
        {
            validPosGroups.Clear();
        }

        /// <summary>
        /// Groups go into a set, so adding a group already present keeps one copy. The input is
        /// materialised to a list first, so it is enumerated only once.
        /// </summary>
        public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
        {
            validPosGroups.AddAll(groups.ToList());
        }

        public virtual bool ValidForAllPosGroups { get; set; }

        public override string ToString()
        {
            return $"Configuración Entradas/{Id}: {Name}";
        }
    }
}
