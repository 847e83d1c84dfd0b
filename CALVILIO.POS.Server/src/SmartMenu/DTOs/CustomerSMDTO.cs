namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// The contact data of the customer of an order.
	/// </summary>
	public class CustomerSMDTO
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }
    }
}
