
/*
 * Text element that wraps its string in formatting tags chosen by a TextFormat, and the TextFormat
 * class that holds four style flags. TextElement compares by Id once either side has a positive
 * Id, and by text and format otherwise. TextFormat compares by value across its four flags. The
 * tags nest in a fixed order, with double width outermost.
 */
namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements
{
    public class TextElement : ITemplateElementWithIdentity
    {
        public TextElement()
        {
            Id = 0;
            // Format is created here so object initializers such as Format = { DoubleHeight = true
            // } can set flags without supplying an instance.
            Format = new TextFormat();
            Text = "";
        }

        public virtual TextFormat Format { get; set; }
        public virtual string Text { get; set; } 
        public virtual int Id { get; set; }

        public virtual string BuildTemplate()
        {
            return Format.ApplyTo(Text);
        }

        public virtual bool Equals(TextElement obj)
        {
            if (obj == null) return false;

            // An Id above zero marks an identified element. Two elements that both have Id 0 fall
            // through to comparing text and format.
            if (Id > 0 || obj.Id > 0) return Id == obj.Id;

            return Equals(Text, obj.Text) &&
                   Equals(Format, obj.Format);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != typeof(TextElement))
                return false;

            return Equals((TextElement)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = (Format != null ? Format.GetHashCode() : 0);
                result = (result * 397) ^ (Text != null ? Text.GetHashCode() : 0);
                result = (result * 397) ^ (Id);
                return result;
            }
        }
    }

    public class TextFormat
    {
        public bool Bold { get; set; }

        public bool Underlined { get; set; }

        public bool DoubleWidth { get; set; }

        public bool DoubleHeight { get; set; }

        /// <summary>
        /// Each step wraps the previous result. With Bold and DoubleWidth set, "Hi" becomes
        /// &lt;dw&gt;&lt;b&gt;Hi&lt;/b&gt;&lt;/dw&gt;, so reordering these calls changes how the
        /// tags nest.
        /// </summary>
        public string ApplyTo(string text)
        {
            var result = ApplyBold(text);
            result = ApplyUnderlined(result);
            result = ApplyDoubleHeight(result);
            result = ApplyDoubleWidth(result);
            return result;
        }

        private string ApplyDoubleWidth(string text)
        {
            if(!DoubleWidth)
                return text;

            return string.Format("<dw>{0}</dw>", text);
        }

        private string ApplyDoubleHeight(string text)
        {
            if (!DoubleHeight)
                return text;

            return string.Format("<dh>{0}</dh>", text);
        }

        private string ApplyUnderlined(string text)
        {
            if (!Underlined)
                return text;

            return string.Format("<u>{0}</u>", text);
        }

        private string ApplyBold(string text)
        {
            if (!Bold)
                return text;

            return string.Format("<b>{0}</b>", text);
        }

        public bool Equals(TextFormat obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.Bold.Equals(Bold) && obj.Underlined.Equals(Underlined) && obj.DoubleWidth.Equals(DoubleWidth) && obj.DoubleHeight.Equals(DoubleHeight);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so a derived format with the same flags never equals a
            // TextFormat.
            if (obj.GetType() != typeof (TextFormat)) return false;
            return Equals((TextFormat) obj);
        }

        public override int GetHashCode()
        {
            // Mixes the four flags with multiply-by-397 and xor; unchecked lets overflow wrap
            // instead of throwing.
            unchecked
            {
                int result = Bold.GetHashCode();
                result = (result*397) ^ Underlined.GetHashCode();
                result = (result*397) ^ DoubleWidth.GetHashCode();
                result = (result*397) ^ DoubleHeight.GetHashCode();
                return result;
            }
        }
    }
}
