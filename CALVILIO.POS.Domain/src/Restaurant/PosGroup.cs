/*
 * A named group of points of sale bound to one workplace. Name and workplace are required by both
 * the constructor and the setters, and PosBase reaches its workplace through this group.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class PosGroup : LogicalDeletionEntity<PosGroup>
    {
        private string name;
        private Workplace workplace;

        protected PosGroup()
        {
        }

        public PosGroup(string name, Workplace workplace)
        {
            Check.Require(name != null, "Name no puede ser null");
            Check.Require(workplace != null, "El local no puede ser nulo");

            this.name = name;
            this.workplace = workplace;
        }

        public virtual string Name
        {
            get { return name; }
            set { Check.Require(value != null, "El nombre no puede ser nulo"); name = value; }
        }

        public virtual Workplace Workplace
        {
            get { return workplace; }
            set { Check.Require(value != null, "El local no puede ser nulo"); workplace = value; }
        }

        public override string ToString()
        {
            // Reads Workplace.Name, which the setters keep non-null after construction.
            return string.Format("Grupo de TPVs/{0}: {1} ({2})", Id, Name, Workplace.Name);
        }
    }
}
