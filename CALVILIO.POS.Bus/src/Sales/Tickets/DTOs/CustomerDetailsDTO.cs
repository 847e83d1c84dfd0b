/*
 * Holds a full customer record: fiscal identity, discount, address, customer type, notes, account
 * code, price list, card number, telephone, country and a parent customer id.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    /// <summary>
    /// Unlike BuyerCustomerDTO it overrides no equality, so instances compare by reference.
    /// </summary>
    public class CustomerDetailsDTO
    {
        /// <summary>
        /// Most strings start empty and Address and Type start as new objects. AccountCode,
        /// PriceList and CardNumber are not set here and stay null.
        /// </summary>
        public CustomerDetailsDTO()
        {
            Id = 0;
            Cif = string.Empty;
            FiscalName = string.Empty;
            BusinessName = string.Empty;
            DiscountRate = 0;
            Address = new AddressDTO();
            ApplySurcharge = false;
            Notes = string.Empty;
            ShowNotes = false;
            ParentCustomerId = 0;
            Type = new CustomerTypeInListDTO();
            Telephone = string.Empty;
            CountryCode = "";
        }

        public int Id { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public string BusinessName { get; set; }
        public decimal DiscountRate { get; set; }
        public AddressDTO Address { get; set; }
        public bool ApplySurcharge { get; set; }
        public CustomerTypeInListDTO Type { get; set; }
        public string Notes { get; set; }
        public bool ShowNotes { get; set; }
        public string AccountCode { get; set; }
        public string PriceList { get; set; }
        public string CardNumber { get; set; }
        public int ParentCustomerId { get; set; }
        public string Telephone { get; set; }
        public string CountryCode { get; set; }
    }
}
