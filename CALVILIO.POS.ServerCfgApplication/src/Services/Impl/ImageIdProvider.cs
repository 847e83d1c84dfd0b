/*
 * Stores a bundled sample image through the image DAO and returns its id, with each public method
 * picking the sample folder for one kind of entity.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Server.Services;
using System;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class ImageIdProvider : IImageIdProvider
    {
        private readonly IImageDAO imageDAO;

        public ImageIdProvider(IImageDAO imageDAO)
        {
            this.imageDAO = imageDAO;
        }

        public Guid ForUser(string imageFile)
        {
            return this.GetImageId("users", imageFile);
        }

        private Guid GetImageId(string path, string imageFile)
        {
            byte[] bytes = SampleImages.GetImageContent(path, imageFile);
            // An empty byte array yields Guid.Empty and nothing is stored, so the caller gets no
            // image reference.
            if (bytes.Length == 0)
            {
                return Guid.Empty;
            }

            var image = new ImageDTO { Content = bytes };
            this.imageDAO.Add(image);

            // The id is read from the DTO after Add, so it is whatever value the DTO holds once
            // the DAO has stored it.
            return image.Id;
        }

        public Guid ForProduct(string imageFile)
        {
            return this.GetImageId("products", imageFile);
        }

        public Guid ForPaymentMethod(string imageFile)
        {
            return this.GetImageId("payment_methods", imageFile);
        }

        public Guid ForPredefinedNote(string imageFile)
        {
            return this.GetImageId("predefined_notes", imageFile);
        }

        public Guid ForAllergen(string imageFile)
        {
            return this.GetImageId("allergens", imageFile);
        }
    }
}
