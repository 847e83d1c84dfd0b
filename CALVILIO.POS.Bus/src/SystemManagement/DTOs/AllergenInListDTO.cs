/*
 * List entry for an allergen that exposes Id for IWithIdentity, a plain string name and the image
 * bytes, all set to non-null defaults.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AllergenInListDTO : IWithIdentity
    {
        public AllergenInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            ImageContent = new byte[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public byte[] ImageContent { get; set; }
    }
}
