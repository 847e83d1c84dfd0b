/*
 * Serves images stored in the database by Guid, optionally shrunk to a thumbnail. Each request
 * opens a unit of work and a transaction, loads the image through the DAO, and replies not-found
 * when the image is absent. Responses are marked cacheable and sent with a JPEG content type.
 */
using System;
using System.Drawing;
using System.IO;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
    public class ImageHttpHandler : HttpHandler
    {
        private readonly IImageDAO dao;
        private const int THUMB_SIZE = 100;

        public ImageHttpHandler(IImageDAO dao)
        {
            this.dao = dao;
        }
        protected override void Process()
        {
            Cacheable = true;

            // Initialize unit of work for data-layer queries.
            using (UnitOfWork.Start())
            {
                using (UnitOfWork.Current.BeginTransaction())
                {

                    // The id parameter goes straight to the Guid constructor, which throws on a
                    // missing or malformed value.
                    Guid id = new Guid(Request.QueryString["id"]);
                    string size = Request.QueryString["size"];
                    ImageDTO image = dao.FindById(id);
                    if (image == null)
                    {
                        ReturnNotFound();
                        return;
                    }
                    // Only size=thumb resizes. Any other value, or no value, returns the stored
                    // bytes unchanged.
                    var content = size == "thumb" ? ResizeImage(image.Content) : image.Content;
                    ReturnResponse(content, ContentType.FromExtension("jpg"));
                }
            }
        }

        private static byte[] ResizeImage(byte[] content)
        {
            using (var memoryStream = new MemoryStream(content))
            using (var img = Image.FromStream(memoryStream))
            {
                var scaleX = (double)THUMB_SIZE / img.Width;
                var scaleY = (double)THUMB_SIZE / img.Height;
                // The scale fits the image inside a 100x100 box and is capped at 1.0, so small
                // images are never enlarged. Example: 400x200 gives 0.25 and 0.5, so the scale is
                // 0.25 and the result is 100x50. An 80x60 image gives 1.25 and about 1.67, which
                // is capped to 1, so it stays 80x60.
                var scale = Math.Min(Math.Min(scaleX, scaleY), 1.0);
                return img.GetResized((int)(img.Width * scale), (int)(img.Height * scale)).ToJpegByteArray(100);
            }
        }
    }
}
