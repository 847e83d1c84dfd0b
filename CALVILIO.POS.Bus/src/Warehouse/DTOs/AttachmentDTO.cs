/*
 * Carries a file name and its raw bytes with value equality: two instances match when they have
 * the same runtime type, equal names and byte-for-byte equal contents, and the hash code is built
 * from those same two fields.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class AttachmentDTO
    {
        public AttachmentDTO()
        {
            FileName = string.Empty;
            BinaryData = new Byte[0];
        }

        public string FileName { get; set; }
        public Byte[] BinaryData { get; set; }

        protected bool Equals(AttachmentDTO other)
        {
            return FileName == other.FileName && BinaryData.SequenceEqual(other.BinaryData);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((AttachmentDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The byte hash follows content, in step with SequenceEqual: bytes {1,2} give
                // 17*31+1 = 528, then 528*31+2 = 16370, and an empty array gives the seed 17.
                return (FileName != null ? FileName.GetHashCode() : 0) * 397 ^ (BinaryData != null ? BinaryData.Aggregate(17, (h, b) => unchecked(h * 31 + b)) : 0);
            }
        }

    }
}
