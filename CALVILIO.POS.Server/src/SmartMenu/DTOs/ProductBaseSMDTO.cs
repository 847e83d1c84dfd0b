namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	/// <summary>
	/// Common part of the products and menus of a digital menu; Type tells which ("Product" or "Menu").
	/// </summary>
	public class ProductBaseSMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public byte[] Image { get; set; }

        public string Type { get; set; }

        public int[] ProductTagIds { get; set; }
    }
}
