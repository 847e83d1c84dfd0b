/*
 * Links an image, held as a Guid and byte content, to a category id; a new sheet has an empty
 * Guid, no bytes and category 0.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CategoryDataSheetDTO
    {
        public CategoryDataSheetDTO()
        {
            ImageId = Guid.Empty;
            ImageContent = new byte[0];
            CategoryId = 0;
        }

        public Guid ImageId { get; set; }
        public byte[] ImageContent { get; set; }
        public int CategoryId { get; set; }
    }
}
