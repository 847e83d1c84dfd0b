/*
 * Applies an edited customer display setting from a PosForEditionDTO onto a PosBase and keeps the
 * stored display images in step through the image DAO. Synchronize chooses a path by display type.
 * None and Serie first remove the old images and then reset the display or set serial port values.
 * Any other type takes the screen path, which resolves both images through GetImage and builds a
 * screen saver setting. Every path ends in SetCustomerDisplay, which copies the built
 * configuration onto the pos's existing CustomerDisplay.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using Key = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class CustomerDisplayConfigurationService : ICustomerDisplayConfigurationService
    {
        private readonly IImageDAO dao;

        public CustomerDisplayConfigurationService(IImageDAO dao)
        {
            this.dao = dao;
        }

        public void Synchronize(PosForEditionDTO dto, PosBase pos)
        {
            var newConfig = dto.CustomerDisplayConfiguration;
            // existingConfig is the same object that SetCustomerDisplay later overwrites, so every
            // read of its old image ids must happen before that call.
            var existingConfig = pos.CustomerDisplay;
            // For None and Serie the screen image is removed. The saver image is also removed when
            // a saver configuration exists and its id is not Guid.Empty.
            if (newConfig.DisplayType.IsIn(CustomerDisplayType.None, CustomerDisplayType.Serie))
            {
                dao.Remove(existingConfig.ScreenImageId);
                
                if (existingConfig.ScreenSaverConfiguration != null && 
                    existingConfig.ScreenSaverConfiguration.ScreenImageId != Guid.Empty)
                {
                    dao.Remove(existingConfig.ScreenSaverConfiguration.ScreenImageId);
                }
            }

            if (newConfig.DisplayType == CustomerDisplayType.None)
            {
                SetConfigurationToNone(pos);
                
                return;
            }

            if (newConfig.DisplayType == CustomerDisplayType.Serie)
            {
                UpdateSerieConfiguration(pos, newConfig);
                
                return;
            }

            UpdateScreenConfiguration(pos, newConfig, existingConfig);
        }

        private void SetConfigurationToNone(PosBase pos)
        {
            dao.Remove(pos.CustomerDisplay.ScreenImageId);
            SetCustomerDisplay(pos, CustomerDisplayConfiguration.None());
        }

        private void UpdateScreenConfiguration(PosBase pos, CustomerDisplayConfigurationDTO newConfiguration, CustomerDisplayConfiguration existingConfiguration)
        {
            existingConfiguration.ScreenShowLineNotes = newConfiguration.ScreenShowLineNotes;
            // GetImage keeps, replaces or removes the stored screen image by comparing the
            // submitted bytes with the image under the old id. The Id it returns is what the new
            // Screen configuration points to.
            var image = GetImage(newConfiguration.ScreenImageContent, existingConfiguration.ScreenImageId);
            var screenSaverConfiguration = this.CreateScreenSaverConfiguration(newConfiguration, existingConfiguration);
            SetCustomerDisplay(pos, CustomerDisplayConfiguration.Screen(image.Id, newConfiguration.ScreenShowLineNotes, screenSaverConfiguration));
        }

        private ScreenSaverConfiguration CreateScreenSaverConfiguration(CustomerDisplayConfigurationDTO newConfiguration, CustomerDisplayConfiguration existingConfiguration)
        {
            // The saver image is resolved before the ShowScreenSaver check. Submitted saver bytes
            // are therefore stored, and an empty submission removes the old saver image, even when
            // the saver ends up disabled. A missing saver configuration gives Guid.Empty as the
            // old id.
            var image = this.GetImage(newConfiguration.ScreenSaverImageContent, existingConfiguration.ScreenSaverConfiguration?.ScreenImageId ?? Guid.Empty);
            if (!newConfiguration.ShowScreenSaver)
            {
                return ScreenSaverConfiguration.None();
            }

            // Only DBImage uses the stored image's Id, and the two URL types take ScreenSaverUrl
            // instead. Any other type throws ArgumentException with a localized message.
            switch (newConfiguration.ScreenSaverType)
            {
                case ScreenSaverType.DBImage:
                    return ScreenSaverConfiguration.ConfigureEmbeddedImage(
                        newConfiguration.ScreenSaverWaitTimeInSeconds,
                        image.Id);

                case ScreenSaverType.VideoURL:
                    return ScreenSaverConfiguration.ConfigureVideoUrl(
                        newConfiguration.ScreenSaverWaitTimeInSeconds,
                        newConfiguration.ScreenSaverUrl);

                case ScreenSaverType.ImageURL:
                    return ScreenSaverConfiguration.ConfigureImageUrl(
                        newConfiguration.ScreenSaverWaitTimeInSeconds,
                        newConfiguration.ScreenSaverUrl);

                default:
                    throw new ArgumentException(Localize.Text(Key.MSG_CANNOT_FIND_SCREENSAVER_TYPE));
            }
        }

        /// <summary>
        /// Null or empty bytes remove the old image and return a new ImageDTO. Bytes equal to the
        /// stored image return that record unchanged. Differing bytes, or no stored record, remove
        /// any old image and add a new ImageDTO holding the bytes. For example, resubmitting the
        /// same logo keeps its record, while a changed logo gets a new one.
        /// </summary>
        private ImageDTO GetImage(byte[] newImageContent, Guid existingImageId)
        {
            if (newImageContent == null || newImageContent.Length == 0)
            {
                this.dao.Remove(existingImageId);

                return new ImageDTO();
            }

            var image = this.dao.FindById(existingImageId);

            if (image == null || !image.Content.SequenceEqual(newImageContent))
            {
                if (image != null)
                {
                    this.dao.Remove(image.Id);
                }

                image = new ImageDTO { Content = newImageContent };
                this.dao.Add(image);
            }

            return image;
        }

        private void UpdateSerieConfiguration(PosBase pos, CustomerDisplayConfigurationDTO newConfiguration)
        {
            dao.Remove(pos.CustomerDisplay.ScreenImageId);
            var portConfig = new SerialPortConfiguration(
                newConfiguration.PortConfig.PortName, newConfiguration.PortConfig.BaudRate,
                newConfiguration.PortConfig.Parity, newConfiguration.PortConfig.DataBits,
                newConfiguration.PortConfig.StopBits, newConfiguration.PortConfig.Handshake);
            SetCustomerDisplay(pos, CustomerDisplayConfiguration.Serie(portConfig));
        }

        /// <summary>
        /// Copies each value onto the pos's existing CustomerDisplay and its PortConfig instead of
        /// replacing those objects, while the screen saver gets a fresh ScreenSaverConfiguration.
        /// Both PortConfig and ScreenSaverConfiguration of the given configuration are
        /// dereferenced, so neither may be null.
        /// </summary>
        private void SetCustomerDisplay(PosBase pos, CustomerDisplayConfiguration configuration)
        {
            pos.CustomerDisplay.DisplayType = configuration.DisplayType;
            pos.CustomerDisplay.ScreenImageId = configuration.ScreenImageId;
            pos.CustomerDisplay.ScreenShowLineNotes = configuration.ScreenShowLineNotes;
            pos.CustomerDisplay.PortConfig.BaudRate = configuration.PortConfig.BaudRate;
            pos.CustomerDisplay.PortConfig.DataBits = configuration.PortConfig.DataBits;
            pos.CustomerDisplay.PortConfig.Handshake = configuration.PortConfig.Handshake;
            pos.CustomerDisplay.PortConfig.Parity = configuration.PortConfig.Parity;
            pos.CustomerDisplay.PortConfig.PortName = configuration.PortConfig.PortName;
            pos.CustomerDisplay.PortConfig.StopBits = configuration.PortConfig.StopBits;

            pos.CustomerDisplay.ScreenSaverConfiguration = new ScreenSaverConfiguration();
            pos.CustomerDisplay.ScreenSaverConfiguration.IsEnabled = configuration.ScreenSaverConfiguration.IsEnabled;
            pos.CustomerDisplay.ScreenSaverConfiguration.Seconds = configuration.ScreenSaverConfiguration.Seconds;
            pos.CustomerDisplay.ScreenSaverConfiguration.ScreenImageId = configuration.ScreenSaverConfiguration.ScreenImageId;
            pos.CustomerDisplay.ScreenSaverConfiguration.ScreenSaverType = configuration.ScreenSaverConfiguration.ScreenSaverType;
            pos.CustomerDisplay.ScreenSaverConfiguration.ScreenSaverUrl = configuration.ScreenSaverConfiguration.ScreenSaverUrl;
        }
    }
}
