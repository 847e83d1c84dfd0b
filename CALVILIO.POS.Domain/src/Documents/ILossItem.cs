/*
 * Describes a source of losses: a ticket id, its lines and whether it is frozen.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;


namespace CALVILIO.POS.Domain.Documents
{
    public interface ILossItem
    {
		int TicketId { get;}
        IList<TicketLine> Lines { get; }
        bool IsFrozen { get; }
    }
}
