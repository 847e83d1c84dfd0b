/*
 * Holds the address parts as plain strings; CompanySMDTO carries one as its Address.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// A postal address.
	/// </summary>
	public class AddressSMDTO
    {
        public string Street { get; set; }

        public string City { get; set; }

        public string Region { get; set; }

        public string ZipCode { get; set; }
    }
}
