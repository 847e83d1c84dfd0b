using System;
using System.Drawing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Estructura que emmagatzema els colors corporatius aplicats a la aplicacio.
    /// </summary>
    public class StyleDTO
    {
        /// <summary>
        /// Opaque color built from red 186, green 205 and blue 226. StyleForEditionDTO starts from
        /// the same value, so both styles begin alike.
        /// </summary>
        public static readonly Color DefaultBackColor = Color.FromArgb(186, 205, 226);

        //Mida en pixels que han de tenir les imatges que es pengin al barman des del MobileOrdering, SmartMenu Terraza, PvD o Caixa
        public const int IMAGE_HEIGHT = 60;  
        public const int IMAGE_WIDTH = 60;  
        //Mida en pixels que han de tenir les imatges que es guardan a la BD des del RevisionPOS
        public const int DB_IMAGE_HEIGHT = 120;  
        /// <summary>
        /// Twice the 60-pixel size used for bus images.
        /// </summary>
        public const int DB_IMAGE_WIDTH = 120;

        /// <summary>
        /// A new style has no image (Guid.Empty) and empty text, never null text.
        /// </summary>
        public StyleDTO() {
            this.BackColor = DefaultBackColor;
            this.ImageId = Guid.Empty;
            this.Text = String.Empty;
        }

        public Color BackColor { get; set; }

        public Guid ImageId { get; set; }

        public string Text { get; set; }

        #region Igualtat

        /// <summary>
        /// Compares color, image id and text. Text compares by exact value, so case matters.
        /// </summary>
        public bool Equals(StyleDTO obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            return obj.BackColor.Equals(this.BackColor) && Equals(obj.ImageId, ImageId) && Equals(obj.Text, Text);
        }

        /// <summary>
        /// Requires the exact StyleDTO type, so derived instances never compare equal.
        /// </summary>
        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != typeof(StyleDTO))
                return false;
            return Equals((StyleDTO)obj);
        }

        public override int GetHashCode() {
            unchecked
            {
                // Same three fields as Equals. Multiplication binds before XOR, so this computes
                // ((color*397 ^ id)*397) ^ text, wrapping on overflow.
                return ((BackColor.GetHashCode() * 397) ^ ImageId.GetHashCode()) * 397 ^ (Text != null ? Text.GetHashCode() : 0);
            }
        }

        #endregion
    }
}
