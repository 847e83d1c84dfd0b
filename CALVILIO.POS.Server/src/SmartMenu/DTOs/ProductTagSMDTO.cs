namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// A product tag with its image; products refer to it by Id.
	/// </summary>
	public class ProductTagSMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public byte[] Image { get; set; }
    }
}
