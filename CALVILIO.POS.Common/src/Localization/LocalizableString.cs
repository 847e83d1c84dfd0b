namespace CALVILIO.POS.Common.Localization
{
    /// <summary>
    /// A text to show: the key that translations are matched on, and the text used where no
    /// translation of the key exists.
    /// </summary>
    public class LocalizableString
    {
        public LocalizableString(string key, string defaultValue)
        {
            Key = key;
            DefaultValue = defaultValue;
        }

        public string Key { get; }

        public string DefaultValue { get; }

        public string Text(params object[] args) => Localize.Text(this, args);

        public override string ToString()
        {
            return Localize.Text(this);
        }
    }
}
