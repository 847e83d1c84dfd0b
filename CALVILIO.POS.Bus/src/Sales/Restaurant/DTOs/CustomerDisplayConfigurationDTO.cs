/*
 * Settings for the customer-facing display: the display kind, a serial port configuration, the
 * screen image, whether line notes are shown, and the screen saver with its wait time, image, type
 * and URL. The defaults turn everything off, with no display type, no screen saver, and empty
 * images and identifiers.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CustomerDisplayConfigurationDTO
    {
        public CustomerDisplayConfigurationDTO()
        {
            PortConfig = new SerialPortConfigurationDTO();

            DisplayType = CustomerDisplayType.None;
            ScreenImageId = Guid.Empty;
            // The image is held both as an identifier and as raw bytes, and both start empty.
            ScreenImageContent = Array.Empty<byte>();
            ScreenShowLineNotes = false; 
            ShowScreenSaver = false;
            ScreenSaverWaitTimeInSeconds = 0;
            ScreenSaverImageId = Guid.Empty;
            ScreenSaverImageContent = Array.Empty<byte>();
            // ScreenSaverType starts at DBImage even though ShowScreenSaver is false, so turning
            // the saver on without choosing a type leaves DBImage in place.
            ScreenSaverType = ScreenSaverType.DBImage;
            ScreenSaverUrl = string.Empty;
        }

        public CustomerDisplayType DisplayType { get; set; }

        public SerialPortConfigurationDTO PortConfig { get; set; }

        public Guid ScreenImageId { get; set; }   

        public byte[] ScreenImageContent { get; set; }

        public bool ScreenShowLineNotes { get; set; }

        public bool ShowScreenSaver { get; set; }

        public int ScreenSaverWaitTimeInSeconds { get; set; }

        public Guid ScreenSaverImageId { get; set; }

        public byte[] ScreenSaverImageContent { get; set; }

        public ScreenSaverType ScreenSaverType { get; set; }

        public string ScreenSaverUrl { get; set; }
    }
}
