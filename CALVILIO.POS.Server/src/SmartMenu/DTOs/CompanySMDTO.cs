/*
 * Plain holder of the company's identity and contact texts, with its postal address nested as an
 * AddressSMDTO.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// The company that sends the menu.
	/// </summary>
	public class CompanySMDTO
    {
        public string FiscalName { get; set; }

        public string BusinessName { get; set; }

        public string Cif { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Web { get; set; }

        public AddressSMDTO Address { get; set; }
    }
}
