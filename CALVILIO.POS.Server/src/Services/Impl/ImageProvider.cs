/*
 * Looks up an image by id through the DAO. When none is found it returns an empty ImageDTO instead
 * of null.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.System;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ImageProvider : IImageProvider
    {
        private readonly IImageDAO dao;

        public ImageProvider(IImageDAO dao)
        {
            this.dao = dao;
        }


        public ImageDTO GetImage(Guid imageId) => dao.FindById(imageId) ?? new ImageDTO();
    }

}
