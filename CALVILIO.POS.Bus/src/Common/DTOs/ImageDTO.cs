/*
 * Carries an image as a Guid identifier plus its raw bytes, with equality and hashing based on the
 * identifier alone.
 */
using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    public class ImageDTO
    {
        public ImageDTO() {
            this.Id = Guid.Empty;
            this.Content = new byte[0];
        }

        public Guid Id { get; set; }

        public byte[] Content { get; set; }

        /// <summary>
        /// Two instances are equal only when they are the same object or the other has a non-empty
        /// Id that matches this one, so two unsaved images with Guid.Empty are never equal, even
        /// with identical Content.
        /// </summary>
        public override bool Equals(object obj) {
            if (ReferenceEquals(obj, this))
                return true;
            var other = obj as ImageDTO;
            if (other == null)
                return false;
            if (!other.Id.Equals(Guid.Empty))
                return other.Id.Equals(Id);
            return false;
        }

        public override int GetHashCode() {
            return Id.GetHashCode();
        }
    }
}
