/*
 * Carries the lines that were split while an offer was applied; an empty array means nothing was
 * split.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Offers
{
    public class ApplyOfferResult
    {
        private readonly SplittedLine[] splittedLines;

        public ApplyOfferResult(SplittedLine[] splittedLines)
        {
            this.splittedLines = splittedLines;
        }

        public IEnumerable<SplittedLine> SplittedLines
        {
            get { return splittedLines; }
        }
    }
}
