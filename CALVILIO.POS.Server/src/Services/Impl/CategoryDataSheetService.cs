/*
 * Brings a category data sheet's stored image in line with the edited content: empty content
 * removes the image, changed content replaces it, and identical content leaves it untouched.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CategoryDataSheetService : ICategoryDataSheetService
    {
        private readonly IImageDAO dao;

        public CategoryDataSheetService(IImageDAO dao)
        {
            this.dao = dao;
        }

        public void Synchronize(CategoryDataSheetForEditionDTO newDataSheet, CategoryDataSheet existingDataSheet)
        {
            // Null and zero-length content both mean the image is cleared.
            if (newDataSheet.ImageContent == null || newDataSheet.ImageContent.Length == 0)
            {
                this.dao.Remove(existingDataSheet.ImageId);
                // Guid.Empty marks a sheet with no image.
                existingDataSheet.ImageId = Guid.Empty;
                return;
            }

            ImageDTO? image = this.dao.FindById(existingDataSheet.ImageId);


            // The bytes are compared one by one, so a new image is stored only when none is found
            // or the content differs.
            if (image == null || !image.Content.SequenceEqual(newDataSheet.ImageContent))
            {
                ImageDTO imageDTO = new ImageDTO
                {
                    Content = newDataSheet.ImageContent
                };
                this.dao.Add(imageDTO);
                // The old id is removed even when the lookup found no image under it.
                this.dao.Remove(existingDataSheet.ImageId);
                // The sheet takes imageDTO.Id as it stands after Add.
                existingDataSheet.ImageId = imageDTO.Id;
            }
        }
    }
}
