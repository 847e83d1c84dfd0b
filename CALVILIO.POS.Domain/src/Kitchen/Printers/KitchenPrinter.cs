/*
 * Represents a kitchen printer. It holds a name, the system printer that messages are sent to, the
 * preparation types it handles, the sale centers allowed to use it, an optional template of its
 * own and print flags for each kind of command. Main preparation types both include items and
 * trigger printing, while additional types only include. Commands check a flag such as PrintOrders
 * or PrintMovements and the sale center rules before building output for the printer.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class KitchenPrinter : Entity<KitchenPrinter>
    {
        private readonly string name;
        private readonly string systemPrinter;
        private readonly ISet<PreparationType> preparationTypes;
        private readonly ISet<PreparationType> additionalPreparationTypes;
        private readonly ISet<SaleCenter> validSaleCenters;
        private readonly KitchenPrintTemplate kitchenPrintTemplate;

        /// <summary>
        /// This constructor leaves all fields at their defaults.
        /// </summary>
        protected KitchenPrinter()
        {
        }

        /// <summary>
        /// The print flags start as the database migrations default them for existing printers:
        /// everything on but the requested courses and the cancellation reason.
        /// </summary>
        public KitchenPrinter(string name, string systemPrinter, PreparationType[] preparationTypes, KitchenPrintTemplate kitchenPrintTemplate = null, PreparationType[] additionalPreparationTypes = null)
        {
            this.name = name;
            this.systemPrinter = systemPrinter;
            // The sets drop duplicate types. A null main array throws, while a null additional
            // array becomes an empty set.
            this.preparationTypes = new HashSet<PreparationType>(preparationTypes);
            this.additionalPreparationTypes = new HashSet<PreparationType>(additionalPreparationTypes ?? new PreparationType[0]);
            this.validSaleCenters = new HashSet<SaleCenter>();
            this.kitchenPrintTemplate = kitchenPrintTemplate;
            PrintOrders = true;
            PrintCancellations = true;
            PrintMovements = true;
            PrintRequests = true;
            PrintSalesOrderInfo = true;
            // With ValidForAllSaleCenters true, MessageKitchenCommand ignores the sale center set,
            // which starts empty.
            ValidForAllSaleCenters = true;
        }

        public string Name => name;

        public string SystemPrinter => systemPrinter;

        public bool ShouldInclude(PreparationType type)
        {
            // True when the type is in either set. KitchenMessage uses this to decide which items
            // to keep.
            return preparationTypes.Concat(additionalPreparationTypes).Contains(type);
        }

        public bool IsTriggeredBy(PreparationType type)
        {
            // Only main types count, so a printer is never triggered by an additional type alone.
            return preparationTypes.Contains(type);
        }

        public bool PrintOrders { get; set; }

        public bool PrintCancellations { get; set; }

        public bool PrintCancellationReason { get; set; }

        public bool PrintMovements { get; set; }

        public bool PrintRequests { get; set; }

        public bool PrintRequestedCourses { get; set; }
        public bool PrintSalesOrderInfo { get; set; }

        public virtual bool ValidForAllSaleCenters { get; set; }

        public KitchenPrintTemplate KitchenPrintTemplate => kitchenPrintTemplate;

        public IEnumerable<SaleCenter> ValidSaleCenters => validSaleCenters.AsEnumerable();

        /// <summary>
        /// Empties the set but leaves ValidForAllSaleCenters unchanged.
        /// </summary>
        public void ClearAllSaleCenters()
        {
            validSaleCenters.Clear();
        }

        public void AddSaleCenters(IEnumerable<SaleCenter> saleCenters)
        {
            // ToList takes a snapshot of the sequence before the items are added.
            validSaleCenters.AddAll(saleCenters.ToList());
        }

        public IEnumerable<PreparationType> PreparationTypes => preparationTypes.AsEnumerable();

        public IEnumerable<PreparationType> AdditionalPreparationTypes =>
            additionalPreparationTypes.AsEnumerable();

        public override string ToString()
        {
            return $"Impresora de Cocina/{Id}: {Name}";
        }

        /// <summary>
        /// Uses the same main-types-only test as IsTriggeredBy.
        /// </summary>
        public bool ShouldRemark(PreparationType preparationType)
        {
            return preparationTypes.Contains(preparationType);
        }
    }
}
