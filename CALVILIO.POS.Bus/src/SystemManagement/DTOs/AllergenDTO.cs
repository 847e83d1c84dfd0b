/*
 * Describes an allergen by id and name, with its image given both as a Guid and as raw bytes; new
 * instances hold an empty Guid and zero-length content.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AllergenDTO
    {
        public AllergenDTO()
        {
            Id = 0;
            Name = string.Empty;
            ImageId = Guid.Empty;
            ImageContent = new byte[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public Guid ImageId { get; set; }
        public byte[] ImageContent { get; set; }
    }
}
