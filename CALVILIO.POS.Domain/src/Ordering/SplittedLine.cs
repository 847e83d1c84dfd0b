/*
 * Pairs a ticket line with the line that was split off from it, so both can be passed around
 * together.
 */
namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// Both lines are stored exactly as given, with no checks.
    /// </summary>
    public class SplittedLine
    {
        private readonly TicketLine original;
        private readonly TicketLine splitted;

        public SplittedLine(TicketLine original, TicketLine splitted)
        {
            this.original = original;
            this.splitted = splitted;
        }

        public TicketLine Original
        {
            get { return original; }
        }

        public TicketLine Splitted
        {
            get { return splitted; }
        }
    }
}
