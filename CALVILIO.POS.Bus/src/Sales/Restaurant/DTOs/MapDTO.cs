/*
 * A named map with an id and XML content held as a string. Every member starts at zero or empty.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class MapDTO
    {
        public MapDTO()
        {
            Id = 0;
            Name = string.Empty;
            XmlContent = string.Empty;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string XmlContent { get; set; }
    }
}
