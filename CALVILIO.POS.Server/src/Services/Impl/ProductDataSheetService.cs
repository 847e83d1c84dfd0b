/*
 * Copies an edited data sheet's text onto the stored sheet and keeps the sheet's image in step
 * with the uploaded bytes through the image store.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductDataSheetService : IProductDataSheetService
    {
        private readonly IImageDAO dao;

        public ProductDataSheetService(IImageDAO dao)
        {
            this.dao = dao;
        }

        public void Synchronize(ProductDataSheetForEditionDTO newDataSheet, ProductDataSheet existingDataSheet)
        {
            existingDataSheet.Text = newDataSheet.Text;
            // Null or empty content removes the stored image and resets the reference to
            // Guid.Empty.
            if (newDataSheet.ImageContent == null || newDataSheet.ImageContent.Length == 0)
            {
                dao.Remove(existingDataSheet.ImageId);
                existingDataSheet.ImageId = Guid.Empty;
                return;
            }

            var image = dao.FindById(existingDataSheet.ImageId);
            // The image is replaced only when none is stored or its bytes differ, so saving
            // unchanged content does not create a new image.
            if (image == null || !image.Content.SequenceEqual(newDataSheet.ImageContent))
            {
                var newImage = new ImageDTO {Content = newDataSheet.ImageContent};
                // The new image is added before the old one is removed. Its Id is read after Add
                // to update the sheet.
                dao.Add(newImage);
                dao.Remove(existingDataSheet.ImageId);
                existingDataSheet.ImageId = newImage.Id;
            }
        }
    }
}
