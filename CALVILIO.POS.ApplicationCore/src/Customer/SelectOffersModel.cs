using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.ApplicationCore.Customer
{
    /// <summary>
    /// The offers the select-offers view shows for choice.
    /// </summary>
    public class SelectOffersModel
    {
        public OfferInListDTO[] Offers { get; set; }
    }
}
