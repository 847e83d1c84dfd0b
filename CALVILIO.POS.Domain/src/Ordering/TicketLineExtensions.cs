/*
 * Helpers for ticket lines used while offers are applied: detecting a line that became free,
 * taking lines up to a required quantity, and merging lines split off for an offer back together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Ordering
{
    public static class TicketLineExtensions
    {
        public static bool IsChangedIntoFreeAfter(this TicketLine line, Action action)
        {
            var originalTotal = line.TotalAmount;
            action();
            // True only for a line that cost something before the action and nothing after it; a
            // line that was already free never counts.
            return originalTotal > 0m && line.TotalAmount <= 0m;
        }

        public static IEnumerable<TicketLine> TakeUntilTotalQuantityIsGreaterThan(this IEnumerable<TicketLine> lines, decimal requiredQuantity)
        {
            decimal totalQuantity = 0;
            // The running total lives in the closure and the sequence is lazy, so enumerate the
            // result only once. A line is kept while the total before it is below the requirement.
            // Quantities 2, 2, 2 with a requirement of 3 keep the first two lines; a requirement
            // of 0 keeps none.
            return lines.TakeWhile(x =>
            {
                var keepLine = totalQuantity < requiredQuantity;
                totalQuantity += x.Quantity;
                return keepLine;
            });
        }

        public static void TryCompactSplittedLines(this Ticket ticket, TicketLine[] splittedLines)
        {
            var compacter = new Ticket.TicketLinesCompacter();

            foreach (var lineA in splittedLines)
                foreach (var lineB in splittedLines)
                {
                    // Membership is checked again for every pair because earlier compactions can
                    // take lines out of the ticket.
                    var bothLinesAreInTheOrder = ticket.Lines.IndexOf(lineA) >= 0 && ticket.Lines.IndexOf(lineB) >= 0;
                    var linesAreDifferent = !ReferenceEquals(lineA, lineB);
                    if (bothLinesAreInTheOrder && linesAreDifferent)
                        compacter.CompactLines(ticket, lineA, lineB);
                }

            foreach (var line in splittedLines
                .Where(x => ticket.Lines.Contains(x))
                .OrderByDescending(x => ticket.Lines.IndexOf(x)).ToArray())
                compacter.CompactToPreviousLine(ticket, line);
        }
    }
}
