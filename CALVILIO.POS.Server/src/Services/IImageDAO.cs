/*
 * Image storage keyed by Guid: add, remove, find by id, and find all, with an optional maxSize
 * that defaults to null.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using System;

    public interface IImageDAO
    {
        void Add(ImageDTO image);

        void Remove(Guid imageId);

        ImageDTO FindById(Guid imageId);

        ImageDTO[] FindAll(long? maxSize = null);
    }
}
