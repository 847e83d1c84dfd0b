/*
 * Declares offer storage: lookups by id and by manual code, save and delete, and a query for the
 * offers applicable at a POS within a date range and OfferApplicationMode. It also returns a
 * per-customer count of today's applications of an offer and removes an offer from customers.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IOfferRepository
    {
        IEnumerable<Offer> FindAll();
        Offer FindById(int id);
        Offer FindManualOfferByCode(String name);
        void Save(Offer offer);
        void Delete(Offer offer);

        /// <summary>
        /// The date range is given as two DateTime values and is narrowed further by the PosBase
        /// and the mode.
        /// </summary>
        IEnumerable<Offer> FindApplicableBetween(PosBase pos,
                                                 DateTime fromDate,
                                                 DateTime toDate,
                                                 OfferApplicationMode mode);

        /// <summary>
        /// Returns an Int32 count for one offer and one customer pair.
        /// </summary>
        Int32 GetTodayApplications(Offer offer, Customer customer);
        void RemoveFromCustomers(Offer offer);
    }
}
