/*
 * Serves customer display images by passing the requested id straight to the wrapped
 * IImageProvider and returning its ImageDTO.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CustomerDisplayImageProvider : ICustomerDisplayImageProvider
    {
        private readonly IImageProvider imageProvider;

        public CustomerDisplayImageProvider(IImageProvider imageProvider)
        {
            this.imageProvider = imageProvider;
        }

        public ImageDTO GetImage(Guid imageId)
        {
            return imageProvider.GetImage(imageId);
        }
    }
}
