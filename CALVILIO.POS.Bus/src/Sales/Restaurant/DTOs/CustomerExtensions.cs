/*
 * Extension that copies a customer's identity, address, tax and discount fields into a new buyer
 * object.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public static class CustomerExtensions
    {
        public static BuyerCustomerDTO ToBuyerCustomer(this CustomerDetailsDTO customer)
        {
            // Only eight fields are copied, and any other buyer member keeps what
            // BuyerCustomerDTO's constructor sets. A null customer throws NullReferenceException
            // when Id is read.
            return new BuyerCustomerDTO()
            {
                Id = customer.Id,
                Address = customer.Address,
                ApplySurcharge = customer.ApplySurcharge,
                BusinessName = customer.BusinessName,
                FiscalName = customer.FiscalName,
                Cif = customer.Cif,
                DiscountRate = customer.DiscountRate,
                CountryCode = customer.CountryCode
            };
        }
    }
}
