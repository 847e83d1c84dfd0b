namespace CALVILIO.POS.Common.Localization
{
    /// <summary>
    /// Central localization key registry.
    /// Each entry is a new LocalizableString(key, default text).
    /// </summary>
    public static partial class Res
    {
        /// <summary>
        /// Shorthand factory for registry entries; creates a new instance on every call, nothing
        /// cached.
        /// </summary>
        private static LocalizableString L(string key, string defaultValue)
            => new LocalizableString(key, defaultValue);
    }
}
