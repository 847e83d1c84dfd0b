/*
 * Fetches a customer display image by its Guid id.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using System;

    public interface ICustomerDisplayImageProvider
    {
        ImageDTO GetImage(Guid imageId);
    }
}
