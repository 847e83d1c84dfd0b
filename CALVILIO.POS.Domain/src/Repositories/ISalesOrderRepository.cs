/*
 * Declares storage for sales orders. It adds and deletes them and gets one by id, ticket id or
 * serie and number. It also finds orders by business day, by ids, or by customer document number,
 * and finds the next scheduled order for a preparation time.
 */
using System;
using CALVILIO.POS.Domain.Ordering;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISalesOrderRepository
    {
        void Add(SalesOrder salesOrder);
        SalesOrder GetById(int id);
        SalesOrder GetByTicketId(int id);
        SalesOrder GetBySerialNumber(String serie, Int32 number);
        void Delete(SalesOrder salesOrder);

        /// <summary>
        /// Only businessDay is required: workplaceIds defaults to null and includeProcessed to
        /// false, matching the delivery note query.
        /// </summary>
        SalesOrder[] FindByBusinessDay(DateTime businessDay,
                               Int32[] workplaceIds = null,
                               Boolean includeProcessed = false);

        IEnumerable<SalesOrder> FindByIds(int[] salesOrderIds);
        /// <summary>
        /// Takes a TimeSpan preparationTime and returns a single SalesOrder, not a list.
        /// </summary>
        SalesOrder FindNextScheduled(TimeSpan preparationTime);
        IEnumerable<SalesOrder> FindByCustomerDocumentNumber(String customerDocumentNumber);
    }
}
