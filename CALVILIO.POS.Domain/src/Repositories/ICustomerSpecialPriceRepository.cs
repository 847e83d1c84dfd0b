/*
 * Declares storage operations for customer special prices, keyed either by sale format id or by
 * customer id. It covers lookups, bulk replacement for one key, single add and delete, a delete by
 * both keys, and a check whether any special price exists.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Offers;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICustomerSpecialPriceRepository
    {
        IEnumerable<CustomerSpecialPrice> FindBySaleFormatId(Int32 saleFormatId);
        IEnumerable<CustomerSpecialPrice> FindByCustomerId(Int32 customerId);
        void UpdateByCustomerId(Int32 customerId, IEnumerable<CustomerSpecialPrice> prices);
        void UpdateBySaleFormatId(Int32 saleFormatId, IEnumerable<CustomerSpecialPrice> prices);
        IEnumerable<CustomerSpecialPrice> FindAll();
        void Add(CustomerSpecialPrice price);
        void Delete(CustomerSpecialPrice price);
        /// <summary>
        /// Takes the two ids together rather than an entity, unlike Delete above.
        /// </summary>
        void DeleteBySaleFormatIdAndCustomerId(Int32 saleFormatId, Int32 customerId);
        Boolean IsThereAnySpecialPrice();
    }
}
