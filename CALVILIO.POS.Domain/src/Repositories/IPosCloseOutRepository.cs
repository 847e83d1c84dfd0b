/*
 * Declares storage for POS close outs. It adds them, finds one by id, and queries them by a range
 * of business days and workplace ids, or by their owning SystemCloseOut.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPosCloseOutRepository
    {
        void Add(PosCloseOut closeOut);
        PosCloseOut FindById(Int32 id);

        IEnumerable<PosCloseOut> GetBetweenBusinessDays(DateTime fromBusinessDay, 
                                                        DateTime toBusinessDate, 
                                                        Int32[] workplaceIds);

        /// <summary>
        /// Takes the SystemCloseOut entity rather than its id.
        /// </summary>
        IEnumerable<PosCloseOut> GetBySystemCloseOut(SystemCloseOut systemCloseOut);
    }
}
