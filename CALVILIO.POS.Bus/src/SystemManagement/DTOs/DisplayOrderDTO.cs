/*
 * Records a display priority for one entity, identified by a type name and an id, with value
 * equality over all three fields.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DisplayOrderDTO
    {
        /// <summary>
        /// Only derived types can call this constructor; it leaves EntityTypeName null and both
        /// ints at 0, which Equals and GetHashCode both handle.
        /// </summary>
        protected DisplayOrderDTO()
        {
        }

        public DisplayOrderDTO(string entityTypeName, int entityId, int priority)
        {
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            Priority = priority;
        }

        public string EntityTypeName { get; set; }
        public int EntityId { get; set; }
        public int Priority { get; set; }

        protected bool Equals(DisplayOrderDTO other)
        {
            return string.Equals(EntityTypeName, other.EntityTypeName) && EntityId == other.EntityId && Priority == other.Priority;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != this.GetType())
                return false;

            return Equals((DisplayOrderDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplies and XORs the fields in turn, with a null name adding 0.
                // EntityTypeName null, EntityId 3 and Priority 2 give (3 * 397) ^ 2 = 1191 ^ 2 =
                // 1189.
                return ((((EntityTypeName != null ? EntityTypeName.GetHashCode() : 0) * 397) ^ EntityId) * 397) ^ Priority;
            }
        }
    }
}
