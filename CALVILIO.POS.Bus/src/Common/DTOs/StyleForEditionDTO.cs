/*
 * Holds a style in editable form (background color, raw image bytes and a translatable text) and
 * defines value equality over those three fields.
 */
using System.Drawing;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Estructura que emmagatzema els colors corporatius aplicats a la aplicacio.
    /// </summary>
    public class StyleForEditionDTO
    {
        public StyleForEditionDTO() {
            // Starts from the same default back color as StyleDTO, so a new edition style and a
            // new StyleDTO share that color.
            this.BackColor = StyleDTO.DefaultBackColor;
            this.ImageContent = new byte[0];
            this.Text = new TranslatableStringDTO();
        }

        public Color BackColor { get; set; }

        public byte[] ImageContent { get; set; }

        public TranslatableStringDTO Text { get; set; }


        /// <summary>
        /// Image bytes match when both references are the same, including both null, or when both
        /// are non-null and SequenceEqual finds the same bytes in order. Text is compared through
        /// the static object.Equals, which also handles null.
        /// </summary>
        protected bool Equals(StyleForEditionDTO other) {
            return this.BackColor.Equals(other.BackColor)
                && (ReferenceEquals(this.ImageContent, other.ImageContent)
                    || (this.ImageContent != null && other.ImageContent != null && this.ImageContent.SequenceEqual(other.ImageContent)))
                && Equals(this.Text, other.Text);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj)) 
                return true;
            // Compares exact runtime types, so an instance of a subclass never equals an instance
            // of this class.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((StyleForEditionDTO)obj);
        }

        public override int GetHashCode() {
            unchecked
            {
                // Hashes only the image length, not its bytes. Equal arrays always have equal
                // lengths, so the hash stays consistent with Equals. For example, two different
                // 5-byte images contribute the same value here.
                return ((BackColor.GetHashCode() * 397) ^ (ImageContent != null ? ImageContent.Length : 0)) * 397 ^ (Text != null ? Text.GetHashCode() : 0);
            }
        }
    }
}
