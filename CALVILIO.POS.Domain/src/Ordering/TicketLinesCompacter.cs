/*
 * Merges the most recently added ticket line into the line before it, adding its quantity to that
 * line and removing it from the list, when compaction is enabled and the new line allows that
 * merge.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Ordering
{
    public class TicketLinesCompacter
    {
        public void Compact(IList<TicketLine> lines, bool compactLines)
        {
            if (!compactLines) return;

            // With fewer than two lines there is no earlier line to merge into.
            if (lines.Count <= 1) return;

            TicketLine lastExistingLine = lines[lines.Count - 2];
            TicketLine lastAddedLine = lines[lines.Count - 1];

            if (lastAddedLine.CanBeAddedInTicketTo(lastExistingLine))
            {
                CompactTicketLines(lines, lastExistingLine, lastAddedLine);
            }
        }

        private static void CompactTicketLines(IList<TicketLine> lines, TicketLine targetLine, TicketLine sourceLine)
        {
            targetLine.Quantity += sourceLine.Quantity;
            lines.Remove(sourceLine);
        }
    }
}
