/*
 * Declares storage for price lists: find by id, list all, save and delete. It also checks whether
 * a list is used by customers or by the digital menu, and whether it can be deleted, and looks up
 * one sale format's price in a list.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IPriceListRepository
    {
        PriceList FindById(Int32 id);
        void Delete(PriceList priceList);
        void Save(PriceList priceList);
        IList<PriceList> FindAll();
        Boolean IsUsedByCustomers(Int32 priceListId);
        Boolean IsUsedByDigitalMenu(Int32 priceListId);
        /// <summary>
        /// Returns a Maybe because the price list may hold no price for that sale format.
        /// </summary>
        Maybe<SaleFormatPrice> FindPrice(Int32 priceListId, Int32 saleFormatId);
        bool CanDelete(int id);
    }
}
