/*
 * Editable form of an allergen that meets IWithIdentity through Id. It has a translatable name and
 * an image held as bytes plus a Guid, and every reference starts non-null.
 */
using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AllergenForEditionDTO : IWithIdentity
    {
        public AllergenForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            ImageContent = new byte[0];
            ImageId = Guid.Empty;
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public byte[] ImageContent { get; set; }
        public Guid ImageId { get; set; }
    }
}
