/*
 * Carries the sizes being edited together with the language codes available for their translatable
 * names; both arrays start empty.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SizesForEditionDTO
    {
        public SizesForEditionDTO()
        {
            Sizes = Array.Empty<SizeForEditionDTO>();
            AvailableLanguageCodes = Array.Empty<string>();
        }

        public SizeForEditionDTO[] Sizes { get; set; }
        public string[] AvailableLanguageCodes { get; set; }


    }
}
