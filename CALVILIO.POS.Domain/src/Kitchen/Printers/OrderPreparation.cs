/*
 * Splits the printable items of one preparation order into sections by preparation type. The
 * constructor checks that all items belong to the given order, groups them by type, sorts the
 * groups by the type's Id and stores them as TypePreparation objects, each of which sorts its own
 * items by family.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class OrderPreparation
    {
        private readonly PreparationOrder order;
        private readonly TypePreparation[] types;

        public OrderPreparation( PreparationOrder order, System.Collections.Generic.IEnumerable<PrinterPreparationItem> items )
        {
            // Orders are compared with Equals, so an equal order instance passes; a single item
            // from another order is rejected by Check.Require before any state is set.
            Check.Require( items.All( x => Equals( x.PreparationOrder, order ) ), "Todos los elementos deben pertenecer al mismo orden de preparación" );

            this.order = order;
            this.types = items
                .GroupBy( x => x.PreparationType )
                .OrderBy( x => x.Key.Id )
                .Select( x => new TypePreparation( x.Key, x ) )
                .ToArray();
        }

        public PreparationOrder Order
        {
            get
            {
                return order;
            }
        }

        public System.Collections.Generic.IEnumerable<TypePreparation> Types
        {
            get
            {
                return types;
            }
        }

        public string Name
        {
            get
            {
                return order.Name;
            }
        }
    }
}
