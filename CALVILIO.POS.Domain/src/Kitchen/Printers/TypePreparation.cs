/*
 * Holds the printable items of one preparation type within an order section, sorted by family for
 * printing.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class TypePreparation
    {
        private readonly PreparationType type;
        private readonly IEnumerable<PrinterPreparationItem> items;

        public TypePreparation( PreparationType type, IEnumerable<PrinterPreparationItem> items )
        {
            // Every item must have a type equal to the given one; OrderPreparation's grouping by
            // type ensures this.
            Check.Require( items.All( x => Equals( x.PreparationType, type ) ), "Todos los elementos deben ser del mismo tipo de preparación" );

            this.type = type;
            // Sorts by family with the default string order and stores an array, so Items is the
            // same on every read.
            this.items = items.OrderBy( x => x.Family ).ToArray();
        }

        public PreparationType Type
        {
            get
            {
                return type;
            }
        }

        public IEnumerable<PrinterPreparationItem> Items
        {
            get
            {
                return items;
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
