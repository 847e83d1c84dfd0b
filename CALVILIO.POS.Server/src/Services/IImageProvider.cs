/*
 * Fetches an image DTO by its Guid id.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using System;

    public interface IImageProvider
    {
        ImageDTO GetImage(Guid imageId);
    }
}
