namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// Fiscal data that the customer gives to have a ticket invoiced.
	/// </summary>
	public class InvoiceCustomerSMDTO
    {
        public string CIF { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string ZipCode { get; set; }

        public string Region { get; set; }

        public string CountryCode { get; set; }
    }
}
