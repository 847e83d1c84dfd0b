/*
 * A print template row carrying id, name, body text and type, with value equality and a matching
 * hash over all four; a fresh row is an EscPos template with empty strings.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Printing;
using System;
using System.Diagnostics.CodeAnalysis;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PrintTemplateInListDTO : IWithIdentity
    {
        public PrintTemplateInListDTO()
        {
            Id = 0;
            Name = "";
            BodyTemplate = "";
            Type = PrintTemplateType.EscPos;
        }

        public int Id { get; set; }

        public string Name { get; set; }
        public string BodyTemplate { get; set; }
        public PrintTemplateType Type { get; set; }

        /// <summary>
        /// BodyTemplate takes part, so two rows with the same Id and Name but different body text
        /// are not equal.
        /// </summary>
        protected bool Equals(PrintTemplateInListDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name) && string.Equals(BodyTemplate, other.BodyTemplate) && Type == other.Type;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PrintTemplateInListDTO) obj);
        }

        public override int GetHashCode()
        {
            // For Id 1, null Name and BodyTemplate, and a Type whose int value is 0, this gives
            // ((1*397)*397)*397 ^ 0 = 62570773; a null string adds 0 instead of throwing.
            return ((((Id * 397) ^ (Name != null ? Name.GetHashCode() : 0)) * 397) ^ (BodyTemplate != null ? BodyTemplate.GetHashCode() : 0)) * 397 ^ (int) Type;
        }
    }
}
