/*
 * Holds four on/off font flags and turns them into tag markup around text. ApplyTo wraps the text
 * in a fixed order, with bold innermost and double width outermost, so bold plus double width on
 * "Hi" gives <dw><b>Hi</b></dw>. Equality and hashing cover exactly these four flags.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
    public class TextFormat
    {
        /// <summary>
        /// Aplica los formatos configurados al texto recibido.
        /// </summary>
        /// <param name="text">Texto sobre el que se aplicará el formato.</param>
        /// <returns>Texto en formato Rich Text, es decir, con los cambios de fuente.</returns>
        public string ApplyTo(string text)
        {
            // The order of the wraps fixes how the tags nest, so reordering changes the markup
            // even for the same flags; with all four on the result is
            // <dw><dh><u><b>text</b></u></dh></dw>.
            string formattedText = ApplyBold(text);
            formattedText        = ApplyUnderlined(formattedText);
            formattedText        = ApplyDoubleHeight(formattedText);
            formattedText        = ApplyDoubleWidth(formattedText);
            return formattedText;
        }

        private string ApplyDoubleWidth(string text)
        {
            // string.Format turns a null text into an empty body, for example <dw></dw>.
            return DoubleWidth ? string.Format("<dw>{0}</dw>", text) : text;
        }

        private string ApplyDoubleHeight(string text)
        {
            return DoubleHeight ?  string.Format("<dh>{0}</dh>", text) : text;
        }

        private string ApplyUnderlined(string text)
        {
            return Underlined ? string.Format("<u>{0}</u>", text) : text;
        }

        private string ApplyBold(string text)
        {
            return Bold ? string.Format("<b>{0}</b>", text) : text;
        }

        public bool Bold { get; set; }

        public bool Underlined { get; set; }

        public bool DoubleWidth { get; set; }

        public bool DoubleHeight { get; set; }

        /// <summary>
        /// Compares the four flag values; a null argument gives false.
        /// </summary>
        public bool Equals(TextFormat obj)
        {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            return obj.Bold.Equals(Bold)
                   && obj.Underlined.Equals(Underlined)
                   && obj.DoubleWidth.Equals(DoubleWidth)
                   && obj.DoubleHeight.Equals(DoubleHeight);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // A subclass never compares equal through this override, because the type must match
            // exactly.
            if (obj.GetType() != typeof (TextFormat)) {
                return false;
            }
            return Equals((TextFormat) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Folds the flags in declaration order using the 397 multiplier; unchecked lets
                // overflow wrap.
                int hashCode = Bold.GetHashCode();
                hashCode     = (hashCode*397) ^ Underlined.GetHashCode();
                hashCode     = (hashCode*397) ^ DoubleWidth.GetHashCode();
                hashCode     = (hashCode*397) ^ DoubleHeight.GetHashCode();
                return hashCode;
            }
        }
    }
}
