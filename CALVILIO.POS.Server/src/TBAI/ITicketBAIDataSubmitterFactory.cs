/*
 * Returns a TicketBAI submitter for the given fiscal region.
 */
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Server.TBAI;

public interface ITicketBAIDataSubmitterFactory
{
    ITicketBAIDataSubmitter Create(TicketBAIFiscalRegion region);
}
