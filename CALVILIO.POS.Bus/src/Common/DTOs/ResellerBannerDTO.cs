/*
 * Pairs a banner image, held as a Base64 string, with an action string, and both start empty.
 */
namespace CALVILIO.POS.Bus.Common.DTOs
{
    public class ResellerBannerDTO
    {
        public ResellerBannerDTO()
        {
            Base64Image = string.Empty;
            Action = string.Empty;
        }

        public string Base64Image { get; set; }

        public string Action { get; set; }
    }
}
