/*
 * Maps a customer from an invoice request, plus a POS id, to the fields used to update a customer
 * record. The constructor requires CIF, name, street address and country code. Email and phone are
 * copied without checks.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.Services
{
	public class UpdateCustomerFromInvoiceParams
	{
		public string CustomerName { get; set; }
		public string CustomerEmail { get; set; }
		public Address Address { get; set; }
		public string CustomerCIF { get; set; }
		public int PosId { get; set; }
		public string Phone { get; set; }
		public string CustomerCountryCode { get; set; }

		public UpdateCustomerFromInvoiceParams(SmartMenuInvoiceCustomerDTO customer, int posId)
		{
			Check.Require(!string.IsNullOrEmpty(customer.CIF), "El CIF no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(customer.Name), "El nombre no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(customer.Address), "La dirección no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(customer.CountryCode), "El CountryCode no puede ser vacío");

			
			CustomerName = customer.Name;
			CustomerEmail = customer.Email;
			CustomerCIF = customer.CIF;
			CustomerCountryCode = customer.CountryCode;
			// City, region and zip code go into the Address unchecked, so they may be null or
			// empty.
			Address = new Address(customer.Address, customer.City, customer.Region, customer.ZipCode);
			PosId = posId;
			Phone = customer.Phone;
		}
	}
}
