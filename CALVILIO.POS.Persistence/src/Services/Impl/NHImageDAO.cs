/*
 * Saves, loads and deletes ImageDTO records keyed by Guid through the current NHibernate session.
 * Add refuses any content that System.Drawing cannot decode, so only decodable images are stored
 * through it.
 */
using System;
using System.IO;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Drawing;

namespace CALVILIO.POS.Persistence.Services.Impl {
    /// <summary>
    /// Esta clase permite acceder a las imágenes almacenadas en la base de datos.
    /// </summary>
    public class NHImageDAO : 
        IImageDAO
    {
        public void Add(ImageDTO image)
        {
            // Validation runs before Save, so bad content throws InvalidOperationException and
            // nothing is saved.
            EnsureImageIsValid(image);
            UnitOfWork.CurrentSession.Save(image);
        }

        public void Remove(Guid imageId)
        {
            // Removing an id that is empty or not found does nothing.
            var image = FindById(imageId);
            if (image != null)
            {
                UnitOfWork.CurrentSession.Delete(image);
            }
        }

        public ImageDTO FindById(Guid imageId)
        {
            // Guid.Empty returns null without a database call.
            if (imageId == Guid.Empty)
                return null;

            return UnitOfWork.CurrentSession.Get<ImageDTO>(imageId);
        }

        public ImageDTO[] FindAll(long? maxSize = null)
        {
            // With maxSize, only images whose content is strictly smaller are returned, so maxSize
            // 1024 leaves out a 1024-byte image. datalength is passed through to the database, and
            // without maxSize every image is loaded.
            return (maxSize.HasValue)
                ? UnitOfWork.CurrentSession
                    .CreateQuery("from ImageDTO where datalength(content) < :maxSize")
                    .SetParameter("maxSize", maxSize.Value)
                    .List<ImageDTO>()
                    .ToArray()
                : UnitOfWork.CurrentSession
                    .Query<ImageDTO>()
                    .ToArray();
        }

        private void EnsureImageIsValid(ImageDTO image)
        {
            try
            {
                // The image is decoded only to test it. Both stream and image are disposed, and
                // any decoding exception is wrapped with the original as inner exception.
                using (var mem = new MemoryStream(image.Content))
                using (var img = Image.FromStream(mem))
                {
                }
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("El formato de imagen no es correcto", e);
            }
        }
    }
}
