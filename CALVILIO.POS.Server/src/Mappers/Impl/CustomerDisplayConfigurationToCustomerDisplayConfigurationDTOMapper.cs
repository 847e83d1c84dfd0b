/*
 * Builds the customer display DTO from its configuration. Serial port settings go through the
 * injected mapper, and the screen and screen saver images are loaded through the image DAO so
 * their bytes travel with their ids. When ScreenSaverConfiguration is null, every screen saver
 * field takes a default: disabled, Guid.Empty, zero seconds, an empty URL and type 0.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class CustomerDisplayConfigurationToCustomerDisplayConfigurationDTOMapper : IMapper<CustomerDisplayConfiguration,CustomerDisplayConfigurationDTO>
    {
        private readonly IMapper<SerialPortConfiguration, SerialPortConfigurationDTO> mapper;
        private readonly IImageDAO dao;

        public CustomerDisplayConfigurationToCustomerDisplayConfigurationDTOMapper(IMapper<SerialPortConfiguration, SerialPortConfigurationDTO> mapper,IImageDAO dao)
        {
            this.mapper = mapper;
            this.dao = dao;
        }

        public CustomerDisplayConfigurationDTO Map(CustomerDisplayConfiguration source)
        {
            // If FindById returns null, ScreenImageContent below becomes an empty array rather
            // than causing an exception.
            ImageDTO image = dao.FindById(source.ScreenImageId);
            // The screen saver image is requested only when a screen saver configuration exists.
            // Otherwise a new ImageDTO is used, and its Content is taken as is instead of the
            // empty-array fallback.
            ImageDTO screenSaverImage = (source.ScreenSaverConfiguration != null) ? dao.FindById(source.ScreenSaverConfiguration.ScreenImageId) : new ImageDTO();
            return new CustomerDisplayConfigurationDTO
                {
                    PortConfig = mapper.Map(source.PortConfig),
                    DisplayType = source.DisplayType,
                    ScreenImageId = source.ScreenImageId,
                    ScreenImageContent = image != null ? image.Content : new byte[0],
                    ScreenShowLineNotes = source.ScreenShowLineNotes,
                    ShowScreenSaver = source.ScreenSaverConfiguration?.IsEnabled ?? false,
                    ScreenSaverImageId = source.ScreenSaverConfiguration?.ScreenImageId ?? Guid.Empty,
                    ScreenSaverImageContent = screenSaverImage != null ? screenSaverImage.Content : new byte[0],
                    ScreenSaverWaitTimeInSeconds = source.ScreenSaverConfiguration?.Seconds ?? 0,
                    ScreenSaverUrl = source.ScreenSaverConfiguration?.ScreenSaverUrl ?? string.Empty,
                    ScreenSaverType = source.ScreenSaverConfiguration?.ScreenSaverType ?? 0 
                };
        }
    }
}
