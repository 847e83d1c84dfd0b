/*
 * A template element that holds an id, text and a TextFormat; BuildTemplate wraps the text in that
 * format's tags. Equality and hashing compare id, format and text together, so two elements with
 * the same id and content are equal.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
    public class TextElement : ITemplateElementWithIdentity
    {
        public TextElement()
        {
            Format   = new TextFormat();
            Text     = "";
        }

        public virtual int Id { get; set; }

        public virtual TextFormat Format { get; set; }

        public virtual string Text { get; set; }

        public virtual string BuildTemplate()
        {
            return Format.ApplyTo(Text);
        }

        public virtual bool Equals(TextElement other) {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            return other.Id == Id && Equals(other.Format, Format) && Equals(other.Text, Text);
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // This is an exact type check, so a subclass instance never equals a plain TextElement
            // through this overload.
            if (obj.GetType() != typeof (TextElement)) {
                return false;
            }
            return Equals((TextElement) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                 // Multiplying by 397 and then XOR-ing mixes the fields; unchecked lets the
                 // multiplication wrap on overflow instead of throwing.
                 var hashCode = Id;
                 hashCode     = (hashCode * 397) ^ (Format != null ? Format.GetHashCode() : 0);
                 hashCode     = (hashCode * 397) ^ (Text != null ? Text.GetHashCode() : 0);
                 return hashCode;
            }
        }
    }
}
