/*
 * Reads and writes CustomerSpecialPrice rows straight through the current unit-of-work session,
 * with no wrapped generic repository. Lookups filter by sale format or by customer. The two Update
 * methods replace a whole set: they delete the matching rows with raw SQL, then save the supplied
 * prices, so callers must pass the complete new set rather than only the changes.
 */
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCustomerSpecialPriceRepository : ICustomerSpecialPriceRepository
    {
        public IEnumerable<CustomerSpecialPrice> FindBySaleFormatId(int saleFormatId)
        {
            return UnitOfWork.CurrentSession.QueryOver<CustomerSpecialPrice>()
                .Where(p => p.SaleFormatId == saleFormatId)
                .List()
                .ToList();
        }

        public IEnumerable<CustomerSpecialPrice> FindByCustomerId(int customerId)
        {
            return UnitOfWork.CurrentSession.QueryOver<CustomerSpecialPrice>()
               .Where(p => p.CustomerId == customerId)
               .List()
               .ToList();
        }

        /// <summary>
        /// Replace-all for one customer: every row with this CustomerId is deleted, then each
        /// supplied price is saved. An empty sequence leaves the customer with no special prices,
        /// and prices are saved as given even if their own CustomerId differs.
        /// </summary>
        public void UpdateByCustomerId(int customerId, IEnumerable<CustomerSpecialPrice> prices)
        {
            UnitOfWork.CurrentSession.CreateSQLQuery("delete from CustomerSpecialPrice where CustomerId = :id")
                                            .SetParameter("id", customerId)
                                            .ExecuteUpdate();

            // ToArray enumerates the caller's sequence once, after the delete has run, so the list
            // that gets saved is fixed at this point.
            UnitOfWork.CurrentSession.SaveAll(prices.ToArray());
        }

        /// <summary>
        /// Same replace-all pattern as UpdateByCustomerId, but keyed on the sale format, so it
        /// affects every customer's price for that format.
        /// </summary>
        public void UpdateBySaleFormatId(int saleFormatId, IEnumerable<CustomerSpecialPrice> prices)
        {
            UnitOfWork.CurrentSession.CreateSQLQuery("delete from CustomerSpecialPrice where SaleFormatId = :id")
                                            .SetParameter("id", saleFormatId)
                                            .ExecuteUpdate();

            UnitOfWork.CurrentSession.SaveAll(prices.ToArray());
        }

        public void Add(CustomerSpecialPrice price)
        {
            UnitOfWork.CurrentSession.Save(price);
        }

        public void Delete(CustomerSpecialPrice price)
        {
            UnitOfWork.CurrentSession.Delete(price);
        }

        public void DeleteBySaleFormatIdAndCustomerId(int saleFormatId, int customerId)
        {
            // Assumes at most one row per sale format and customer pair; more than one match makes
            // the query fail, and no match leaves the call as a no-op.
            var item = UnitOfWork.CurrentSession.QueryOver<CustomerSpecialPrice>()
                .Where(x => x.SaleFormatId == saleFormatId && x.CustomerId == customerId)
                .SingleOrDefault();

            if (item != null)
            {
                UnitOfWork.CurrentSession.Delete(item);
            }
        }

        public bool IsThereAnySpecialPrice()
        {
            // True when the table holds at least one row, decided by a count query.
            return UnitOfWork.CurrentSession.Query<CustomerSpecialPrice>().Count() > 0;
        }

        public IEnumerable<CustomerSpecialPrice> FindAll()
        {
            return UnitOfWork.CurrentSession.QueryOver<CustomerSpecialPrice>()
                .List();
        }
    }
}
