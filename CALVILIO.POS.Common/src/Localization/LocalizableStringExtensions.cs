namespace CALVILIO.POS.Common.Localization
{
    public static class LocalizableStringExtensions
    {
        /// <summary>
        /// The text in the current language; with args, they fill its placeholders as in
        /// Localize.Text.
        /// </summary>
        public static string Localize(this LocalizableString text, params object[] args)
        {
            return args.Length == 0 ? Localization.Localize.Text(text) : Localization.Localize.Text(text, args);
        }
    }
}
