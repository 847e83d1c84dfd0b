/*
 * Links one offer to a customer with an optional per-business-day limit, which starts null rather
 * than zero.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerOfferDTO
    {
        public CustomerOfferDTO()
        {
            Offer = new OfferInListDTO();
            MaxApplicationsPerBusinessDay = null;
        }
        public OfferInListDTO Offer { get; set; }
        public int? MaxApplicationsPerBusinessDay { get; set; }
    }
}
