/*
 * Models a production document: it holds one or more produced lines, each followed by the
 * ingredient lines it consumes, in one warehouse on one date. Lines are only added through
 * AddLines, which keeps each produced line ahead of its own ingredients. The document exposes its
 * movement type and its id through IMovementOrigin, and hands itself to an IMovementFactory to
 * build the stock movements. Completed and Deleted raise domain events so that other code can
 * react to those changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Events;

namespace CALVILIO.POS.Domain.Warehouse
{
    /// <summary>
    /// Documento de producción.
    /// </summary>
    public class Production : Entity<Production>, IMovementOrigin
    {
        private DateTime date;
        private Warehouse warehouse;
        private string documentNumber;
        private string notes;
        private readonly IList<ProductionLine> lines;

        /// <summary>
        /// Defaults: today's date, an empty notes string, and a document number built from the
        /// current time truncated to seconds in yyyyMMddHHmmss form (fourteen digits). The
        /// warehouse is left unset.
        /// </summary>
        public Production()
        {
            lines = new List<ProductionLine>();
            date = SystemTime.Today();
            documentNumber = SystemTime.NowTruncToSeconds().ToString("yyyyMMddHHmmss");
            notes = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor first for the list and notes, then replaces the
        /// date and number. The document number is assigned to the field directly, so the non-empty
        /// check in the DocumentNumber setter does not run here.
        /// </summary>
        public Production(DateTime date, Warehouse warehouse, string documentNumber)
            : this()
        {
            this.date = date;
            this.warehouse = warehouse;
            this.documentNumber = documentNumber;
        }

        public string DocumentNumber
        {
            get { return documentNumber; }
            set
            {
                Check.Require(!string.IsNullOrEmpty(value), "El número del documento no puede ser vacío");
                documentNumber = value;
            }
        }

        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public Warehouse Warehouse
        {
            // While no warehouse has been set, callers get Warehouse.Null rather than null. The
            // setter rejects null, so once a warehouse is assigned it cannot be cleared through
            // it.
            get { return warehouse ?? Warehouse.Null; }
            set
            {
                Check.Require(value != null, "El valor no puede ser nulo");
                warehouse = value;
            }

        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public IEnumerable<ProductionLine> Lines
        {
            get { return lines.AsEnumerable(); }
        }

        /// <summary>
        /// The produced line must have no owner, and every consumed line must have it as owner. An
        /// empty consumedLines array passes the second check, so a produced line can be added
        /// alone.
        /// </summary>
        public void AddLines(ProductionLine productionLine, ProductionLine[] consumedLines)
        {
            Check.Require(productionLine.Owner == null, "La línea de producción no puede tener un propietario.");
            Check.Require(consumedLines.All(x => Equals(x.Owner, productionLine)), "Todas las líneas consumidas deben pertenecer a la misma producción");

            lines.Add(productionLine);
            // The produced line goes in first, then its ingredients in array order. Lines
            // therefore keeps each group contiguous.
            consumedLines.Each(lines.Add);
        }

        /// <summary>
        /// El coste de producción del valor resultante de la fabricación
        /// </summary>
        public decimal TotalCostPrice
        {
            get
            {
                // Only lines without an owner, that is produced lines, are summed, so ingredient
                // costs are left out. For example, produced lines costing 10 and 2.5 give 12.5,
                // rounded to 5 decimals.
                return CALVILIO.POS.Common.Ordering.Math.Round(Lines.Where(x => x.Owner == null).Sum(x => x.TotalCostPrice), 5);
            }
        }

        public void ClearLines()
        {
            lines.Clear();
        }

        public override string ToString()
        {
            return $"Fabricación/{Id}: {DocumentNumber}";
        }

        int IMovementOrigin.GetSourceId()
        {
            return Id;
        }

        public MovementType GetMovementType()
        {
            return MovementType.Production;
        }

        public IList<Movement> GetMovements(IMovementFactory factory)
        {
            return factory.CreateFrom(this);
        }

        /// <summary>
        /// Raises the event synchronously through DomainEvents; whatever the handlers do happens
        /// before this returns.
        /// </summary>
        public void Completed()
        {
            DomainEvents.Raise(new ProductionCompletedEvent(this));
        }

        public void Deleted()
        {
            DomainEvents.Raise(new ProductionDeletedEvent(this));
        }
    }
}
