/*
 * Pairs one message with a list of sale location strings.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class DisabledLocationsSMDTO
    {
        public string Message { get; set; }

        public string[] SaleLocations { get; set; }
    }
}
