/*
 * Template element that holds a base64 bitmap and renders it as an inline data-URI img tag.
 * Equality goes by Id when either side has a positive Id, and by image content otherwise.
 */
namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements
{
    public class ImageElement : ITemplateElementWithIdentity
    {
        public ImageElement()
        {
            Id = 0;
            ImageData = "";
        }

        public virtual int Id { get; set; }
        public virtual string ImageData { get; set; }

        public virtual string BuildTemplate()
        {
            return string.Format("<img src=\"data:image/bmp;base64,{0}\"/>", ImageData);
        }

        public virtual bool Equals(ImageElement obj)
        {
            if (obj == null) return false;
            // Id 0 means the element has no identity yet. For example, Id 5 against Id 0 compares
            // 5 == 0 and returns false, even when ImageData matches.
            if (Id > 0 || obj.Id > 0) return Id == obj.Id;

            return Equals(ImageData, obj.ImageData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != typeof(ImageElement))
                return false;

            return Equals((ImageElement)obj);
        }

        public override int GetHashCode()
        {
            return (Id * 397) ^ (ImageData != null ? ImageData.GetHashCode() : 0);
        }
    }
}
