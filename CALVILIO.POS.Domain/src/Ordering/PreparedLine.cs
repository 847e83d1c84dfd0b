using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// A ticket line as sent to the kitchen: the whole line (<see cref="All"/>) or only part of its
    /// quantity (<see cref="Only"/>), e.g. the units added after the line was already prepared.
    /// </summary>
    public class PreparedLine
    {
        private readonly TicketLine line;
        private readonly decimal affectedQuantity;

        private PreparedLine(TicketLine line, decimal affectedQuantity)
        {
            Check.Require(line != null, "La línea no puede ser nula");
            this.line = line;
            this.affectedQuantity = affectedQuantity;
        }

        public static PreparedLine All(TicketLine line)
        {
            return new PreparedLine(line, line.Quantity);
        }

        public static PreparedLine Only(TicketLine line, decimal quantity)
        {
            return new PreparedLine(line, quantity);
        }

        public TicketLine GetLine()
        {
            return line;
        }

        public decimal AffectedQuantity => affectedQuantity;
        public SoldProduct Product => line.Product;
        public IEnumerable<SoldProduct> Addins => line.Addins;
        public string Notes => line.Notes;
        public PreparationOrder PreparationOrder => line.PreparationOrder;
        public IEnumerable<PreparationType> PreparationTypes => line.PreparationTypes;
        public TicketLineStatus Status => line.Status;
    }
}
