/*
 * Print preview held either as EscPos text with its column count or as RdlBase64Images strings,
 * depending on TemplateType. The class gives value equality: two previews match when type, text,
 * column count and every image string agree, and GetHashCode is built to stay consistent with
 * that.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class PrintPreviewDTO
    {
        public PrintPreviewDTO()
        {
            TemplateType = PrintTemplateType.EscPos;
            EscPosNumberOfColumns = 0;
            EscPosPreview = "";
            RdlBase64Images = new string[0];
        }

        public PrintTemplateType TemplateType { get; set; }
        
        public string EscPosPreview { get; set; }
        public int EscPosNumberOfColumns { get; set; }
        
        public string[] RdlBase64Images { get; set; }
        
        /// <summary>
        /// Two null arrays are equal through ReferenceEquals, but a null array against a non-null
        /// one fails. Non-null arrays match element by element in order, so [a, b] and [b, a]
        /// differ.
        /// </summary>
        public bool Equals(PrintPreviewDTO other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The static Equals call tolerates null on either side for the string fields.
            return Equals(other.TemplateType, TemplateType) && 
                   Equals(other.EscPosPreview, EscPosPreview) && 
                   other.EscPosNumberOfColumns == EscPosNumberOfColumns && 
                   (ReferenceEquals(RdlBase64Images, other.RdlBase64Images) || RdlBase64Images != null && other.RdlBase64Images != null && RdlBase64Images.SequenceEqual(other.RdlBase64Images));
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because the type must match exactly, an instance of a derived class never equals a
            // PrintPreviewDTO.
            if (obj.GetType() != typeof(PrintPreviewDTO)) return false;
            return Equals((PrintPreviewDTO)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications by 397 wrap on overflow instead of throwing under
            // checked arithmetic.
            unchecked
            {
                var result = TemplateType.GetHashCode();
                result = (result * 397) ^ (EscPosPreview != null ? EscPosPreview.GetHashCode() : 0);
                result = (result * 397) ^ EscPosNumberOfColumns;
                // Only the array's length enters the hash, so equal previews always hash alike;
                // [a, b] and [a, c] share this part yet are unequal.
                result = (result * 397) ^ (RdlBase64Images != null ? RdlBase64Images.Length : 0);
                return result;
            }
        }
    }
}
