/*
 * Stores customers and finds them by card number, phone, CIF, free text, ids, offer, price list,
 * or phone and email together. It also hands out the next id for an optional POS and lists the
 * customers to email.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICustomerRepository : IRepository<Customer>
    {
        int GetNextId(Maybe<int> posId);
        Customer FindByCardNumber(string cardNumber);
        Customer FindByPhone(string phone);
        Customer FindByCIF(string customerCIF);
        /// <summary>
        /// The POS, result limit and customer type filter are nullable and can be left out.
        /// </summary>
        Customer[] FindByText(string text, int? posId, int? maxResults, int? filterByCustomerTypeId);
        Customer[] FindByIds(int[] customerIds);
        Customer[] FindAllForEmailing();
        Customer[] FindByOffer(Offers.Offer offer);
        Customer[] FindByPriceList(PriceList priceList);
        Customer FindByPhoneAndEmail(string phone, string email);
        IList<Customer> FindCandidateParentsByText(string text, int? maxResults=null);
    }
}
