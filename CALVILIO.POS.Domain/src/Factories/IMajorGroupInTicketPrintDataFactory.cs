/*
 * Builds print data grouped by major group from ticket lines together with their sale format print
 * details.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.Data;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Factories
{
	public interface IMajorGroupInTicketPrintDataFactory
	{
        IEnumerable<MajorGroupInTicketPrintData> CreateFor(IEnumerable<TicketLine> lines, IEnumerable<SaleFormatPrintDetail> printDetails);
    }
}
