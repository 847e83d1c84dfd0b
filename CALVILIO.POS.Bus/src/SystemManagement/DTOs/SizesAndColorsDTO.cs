/*
 * Bundles all sizes and all colors in two arrays, each starting empty instead of null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SizesAndColorsDTO
    {
        public SizesAndColorsDTO()
        {
            Colors = new ColorDTO[0];
            Sizes = new SizeDTO[0];
        }

        public SizeDTO[] Sizes { get; set; }
        public ColorDTO[] Colors { get; set; }

    }
}
