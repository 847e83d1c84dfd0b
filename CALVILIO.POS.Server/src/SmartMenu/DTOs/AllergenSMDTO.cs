namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// An allergen with its image; products refer to it by Id.
	/// </summary>
	public class AllergenSMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public byte[] Image { get; set; }
    }
}
