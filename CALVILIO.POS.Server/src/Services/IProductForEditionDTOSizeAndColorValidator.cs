using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Validation;

namespace CALVILIO.POS.Server.Services
{
    /// <summary>
    /// Checks the sizes and colours of a product before it is saved; any problems are collected in
    /// the returned Notification.
    /// </summary>
    public interface IProductForEditionDTOSizeAndColorValidator
    {
        Notification Validate(ProductForEditionDTO entity);
    }
}
