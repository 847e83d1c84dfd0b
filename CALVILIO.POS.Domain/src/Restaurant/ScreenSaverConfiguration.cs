/*
 * Holds the display screen saver settings: whether it runs, the wait in seconds, and which source
 * it shows. That source is either an image stored under an id or an image or video URL. The static
 * factories build each consistent combination and leave the unused source field at Guid.Empty or
 * an empty string; the auto-property setters do no such checking.
 */
using System;
using CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Configuración del 'ScreenSaver' del display (Ofrecido por la Pole Display II)
    /// </summary>
    public class ScreenSaverConfiguration
    {
        /// <summary>
        /// Determina si el ScreenSaver está activado.
        /// </summary>
        public bool IsEnabled
        {
            get; set;
        }

        /// <summary>
        /// Número de segundos previos a ser ejecutado.
        /// </summary>
        public int Seconds
        {
            get; set;
        }

        /// <summary>
        /// Identificador de la imagen a mostrar definida previamente en el sistema.
        /// </summary>
        public Guid ScreenImageId
        {
            get; set;
        }

        /// <summary>
        /// Selects which of ScreenImageId or ScreenSaverUrl the factories fill: DBImage pairs with
        /// the id, while ImageURL and VideoURL pair with the URL.
        /// </summary>
        public ScreenSaverType ScreenSaverType
        {
            get; set;
        }

        public string ScreenSaverUrl
        { 
            get; set;
        }

        /// <summary>
        /// A disabled configuration with zero seconds whose type is still DBImage, so check
        /// IsEnabled rather than the type.
        /// </summary>
        public static ScreenSaverConfiguration None()
        {
            return new ScreenSaverConfiguration
            {
                IsEnabled = false,
                Seconds = 0,
                ScreenImageId = Guid.Empty,
                ScreenSaverType = ScreenSaverType.DBImage,
                ScreenSaverUrl = String.Empty
            };
        }

        /// <summary>
        /// Leaves the URL empty and stores waitTimeInSeconds without any range check.
        /// </summary>
        public static ScreenSaverConfiguration ConfigureEmbeddedImage(int waitTimeInSeconds, Guid screenImageId)
        {
            return new ScreenSaverConfiguration
            {
                IsEnabled = true,
                Seconds = waitTimeInSeconds,
                ScreenImageId = screenImageId,
                ScreenSaverType = ScreenSaverType.DBImage,
                ScreenSaverUrl = String.Empty
            };
        }

        public static ScreenSaverConfiguration ConfigureImageUrl(int waitTimeInSeconds, string screenImageUrl)
        {
            return new ScreenSaverConfiguration
            {
                IsEnabled = true,
                Seconds = waitTimeInSeconds,
                ScreenImageId = Guid.Empty,
                ScreenSaverType = ScreenSaverType.ImageURL,
                ScreenSaverUrl = screenImageUrl
            };
        }

        /// <summary>
        /// Differs from ConfigureImageUrl only in setting the type to VideoURL.
        /// </summary>
        public static ScreenSaverConfiguration ConfigureVideoUrl(int waitTimeInSeconds, string screenImageUrl)
        {
            return new ScreenSaverConfiguration
            {
                IsEnabled = true,
                Seconds = waitTimeInSeconds,
                ScreenImageId = Guid.Empty,
                ScreenSaverType = ScreenSaverType.VideoURL,
                ScreenSaverUrl = screenImageUrl
            };
        }
    }
}
