/*
 * Groups message items that share one preparation type, copying them into a list and exposing the
 * type and its name.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class TypeMessage
    {
        private readonly PreparationType type;
        private readonly IList<MessagePreparationItem> items;

        public TypeMessage( PreparationType type, IEnumerable<MessagePreparationItem> items )
        {
            // Requires the very same PreparationType instance through ReferenceEquals, stricter
            // than the Equals check in TypePreparation; any other item is rejected before state is
            // set.
            Check.Require( items.All( x => ReferenceEquals( x.PreparationType, type ) ), "Todos los elementos deben ser del mismo tipo de preparación" );

            this.type = type;
            this.items = items.ToList();
        }

        public IEnumerable<MessagePreparationItem> Items
        {
            get
            {
                return items;
            }
        }

        public PreparationType Type
        {
            get
            {
                return type;
            }
        }

        public string Name
        {
            get
            {
                return type.Name;
            }
        }
    }
}
