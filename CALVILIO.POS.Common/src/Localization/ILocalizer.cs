using System;

namespace CALVILIO.POS.Common.Localization
{
    /// <summary>
    /// Extends IDisposable, so whoever creates a localizer is responsible for disposing it.
    /// </summary>
    public interface ILocalizer : IDisposable
    {
        void SetLanguageCode(String code);
        
        /// <summary>
        /// Returns translation of given key or key itself if translation does not exist.
        /// </summary>
        String Translate(String key);
        String this[String key] { get; }

        Language CurrentLanguage { get; }

    }
}
