/*
 * Image part of a category data sheet while it is being edited, held as a Guid plus byte content,
 * both empty by default.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CategoryDataSheetForEditionDTO
    {
        public CategoryDataSheetForEditionDTO()
        {
            ImageId = Guid.Empty;
            ImageContent = new byte[0];
        }

        public Guid ImageId { get; set; }
        public byte[] ImageContent { get; set; }
    }
}
