/*
 * Identifies where a stock movement came from as an immutable value of three parts: a movement
 * type, the id of the source document and the id of the line inside it. The From overloads are the
 * public way to build one from an incoming delivery note, ticket, inventory, stock change or
 * production line. Each overload checks that the line belongs to the document and that both ids
 * are non-zero, then takes the type from the document's GetMovementType. Two sources are equal
 * when all three parts match, and the hash code is built from the same three parts.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Warehouse
{
    /// <summary>
    ///     Origen de un movimiento. Representa la trazabilidad hacia atrás;
    ///     para saber de dónde provienen los movimientos.
    /// </summary>
    public class MovementSource
    {
        /// <summary>
        /// Leaves type, id and lineId at their defaults; code outside this assembly must use the
        /// static factories instead.
        /// </summary>
        internal MovementSource() { }

        readonly MovementType type;
        readonly int id;
        readonly int lineId;

        /// <summary>
        /// A sale movement with no document behind it, so both the document id and the line id are
        /// 0.
        /// </summary>
        public static MovementSource Sale()
        {
            return new MovementSource(MovementType.Sale, 0, 0);
        }

        /// <summary>
        /// Builds a source from raw values without the membership and id checks that the From
        /// overloads make.
        /// </summary>
        internal static MovementSource For(MovementType type, int sourceId, int lineId)
        {
            return new MovementSource(type, sourceId, lineId);
        }

        /// <summary>
        /// The other From overloads follow the same pattern. The line must be one of the note's
        /// lines and both entities must already have a non-zero id, so a source can only point at a
        /// document and line that have ids assigned.
        /// </summary>
        public static MovementSource From(IncomingDeliveryNote note, IncomingDeliveryNoteLine line)
        {
            Check.Require(note.Lines.Any(x => x == line), "La línea debe pertenecer al albarán");
            Check.Require(note.Id != 0, "El albarán debe tener id asignado");
            Check.Require(line.Id != 0, "La línea debe tener id asignado");
            return new MovementSource(note.GetMovementType(), note.Id, line.Id);
        }

        public static MovementSource From(Ticket ticket, TicketLine line)
        {
            Check.Require(ticket.Lines.Any(x => x == line), "La línea debe pertenecer al ticket");
            Check.Require(ticket.Id != 0, "El ticket debe tener id asignado");
            Check.Require(line.Id != 0, "La línea debe tener id asignado");
            return new MovementSource(ticket.GetMovementType(), ticket.Id, line.Id);
        }

        public static MovementSource From(Inventory inventory, InventoryLine line)
        {
            Check.Require(inventory.Lines.Any(x => x == line), "La línea debe pertenecer al inventario");
            Check.Require(inventory.Id != 0, "El inventario debe tener id asignado");
            Check.Require(line.Id != 0, "La línea debe tener id asignado");
            return new MovementSource(inventory.GetMovementType(), inventory.Id, line.Id);
        }

        public static MovementSource From(StockChange stockChange, StockChangeLine line)
        {
            Check.Require(stockChange.Lines.Any(x => x == line), "La línea debe pertenecer a la variación de stock");
            Check.Require(stockChange.Id != 0, "La variación de stock debe tener id asignado");
            Check.Require(line.Id != 0, "La línea debe tener id asignado");
            return new MovementSource(stockChange.GetMovementType(), stockChange.Id, line.Id);
        }

        public static MovementSource From(Production production, ProductionLine line)
        {
            Check.Require(production.Lines.Any(x => x == line), "La línea debe pertenecer a la fabricación");
            Check.Require(production.Id != 0, "La fabricación debe tener id asignado");
            Check.Require(line.Id != 0, "La línea debe tener id asignado");
            return new MovementSource(production.GetMovementType(), production.Id, line.Id);
        }

        private MovementSource(MovementType type, int sourceId, int sourceLineId)
        {
            this.type = type;
            this.id = sourceId;
            this.lineId = sourceLineId;
        }

        public virtual MovementType Type
        {
            get { return type; }
        }

        public virtual int Id
        {
            get { return id; }
        }
        
        public virtual int LineId
        {
            get { return lineId; }
        }

        public bool Equals(MovementSource obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Value equality: the instances need not be the same object, only the same type,
            // document id and line id.
            return Equals(obj.type, type) && obj.id == id && obj.lineId == lineId;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Needs the exact runtime type MovementSource, so an instance of a subclass never
            // equals a plain MovementSource, even if type, id and line id match.
            if (obj.GetType() != typeof (MovementSource)) return false;
            return Equals((MovementSource) obj);
        }

        public override int GetHashCode()
        {
            return (((type.GetHashCode()*397) ^ id)*397) ^ lineId;
        }
    }
}
