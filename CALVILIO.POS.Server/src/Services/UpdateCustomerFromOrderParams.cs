/*
 * Maps an incoming order and its settings to the fields used to update a customer record. The
 * customer type comes from the take-out settings when the settings are of that kind, and is
 * CustomerType.Null otherwise. The delivery address is rebuilt from the order, and the POS id
 * comes from the settings.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public class UpdateCustomerFromOrderParams
	{
		public string CustomerName { get; set; }
		public string CustomerEmail { get; set; }
		public string CustomerPhone { get; set; }
		public Maybe<CustomerType> CustomerType { get; set; }
		public Maybe<Address> DeliveryAddress { get; set; }
		public Maybe<AddressLocationDTO> DeliveryAddressLocation { get; set; }
		public int PosId { get; set; }

		public UpdateCustomerFromOrderParams(SmartMenuOrderDTO order, SmartMenuOrderSettings settings)
		{
			var customerType = settings.Is<TakeOutSettings>() ? 
				settings.As<TakeOutSettings>().NewCustomerType : 
				CALVILIO.POS.Domain.Restaurant.CustomerType.Null;

			// The address is built before the checks, so a null DeliveryAddress throws before
			// phone and name are validated. Email is copied without any check.
			var deliveryAddress = new Address(order.DeliveryAddress.Street, order.DeliveryAddress.City,
				order.DeliveryAddress.Region, order.DeliveryAddress.ZipCode);
			Check.Require(!string.IsNullOrEmpty(order.Customer.Phone), "El teléfono no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(order.Customer.Name), "El nombre no puede ser vacío");
			
			CustomerType = customerType;
			CustomerEmail = order.Customer.Email;
			CustomerName = order.Customer.Name;
			CustomerPhone = order.Customer.Phone;
			DeliveryAddress = deliveryAddress;
			DeliveryAddressLocation = order.DeliveryAddressLocation.ToMaybe();
			PosId = settings.PosId;
		}
	}
}
