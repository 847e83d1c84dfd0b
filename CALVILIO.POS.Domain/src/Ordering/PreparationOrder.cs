/*
 * An entity that describes a preparation order: a name, a non-negative priority, whether it can be
 * requested, and what starts when it is requested or pending. Name and Priority are checked in
 * their setters. The two-argument constructor therefore rejects an empty name or a negative
 * priority, while the parameterless one skips the setters and starts with an empty name. Null is a
 * shared sentinel whose Name is always empty and whose Priority is always 0.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering {
    public class PreparationOrder : LogicalDeletionEntity<PreparationOrder> {

        public static readonly PreparationOrder Null = new NullPreparationOrder();

        private string name;
        private int priority;
        private bool canBeRequested;
        private bool onRequestedStartPreparation;
        private bool onPendingPreparationStartCooking;

        /// <summary>
        /// The overriding setters ignore writes, so the shared Null instance cannot be renamed or
        /// reprioritized, and its name stays empty even though the base setter forbids empty names.
        /// </summary>
        private class NullPreparationOrder : PreparationOrder {
            public override string Name {
                get { return string.Empty; }
                set { }
            }

            public override int Priority {
                get { return 0; }
                set { }
            }
        }

        public PreparationOrder() {
            this.name = string.Empty;
            this.priority = 0;
            this.canBeRequested = true;
            this.onRequestedStartPreparation = false;
        }

        /// <summary>
        /// The constructor assigns through the properties so that the name and priority checks run.
        /// CanBeRequested starts true, as in the parameterless constructor.
        /// </summary>
        public PreparationOrder(string name, int priority) {
            this.Name = name;
            this.Priority = priority;
            this.canBeRequested = true;
        }

        public virtual string Name {
            get { return this.name; }
            set {
                DBC.Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser nulo o vacío.");
                this.name = value;
            }
        }

        public virtual int Priority {
            get { return this.priority; }
            set {
                // The check reads the incoming value, so a negative priority is rejected
                // whatever the stored one is.
                DBC.Check.Require(value >= 0, "La prioridad debe ser mayor o igual que 0");
                this.priority = value;
            }
        }

        public virtual bool CanBeRequested {
            get { return this.canBeRequested; }
            set { this.canBeRequested = value; }
        }

        public bool OnRequestedStartPreparation {
            get { return this.onRequestedStartPreparation; }
            set { this.onRequestedStartPreparation = value; }
        }

        public bool OnPendingPreparationStartCooking {
            get { return onPendingPreparationStartCooking; }
            set { onPendingPreparationStartCooking = value; }
        }

        public override string ToString() {
            // Example: Id 3 and Name "Grill" give "Orden de Preparación/3: Grill".
            return string.Format("Orden de Preparación/{0}: {1}", Id, Name);
        }
    }
}
